using System;

/// <summary>
/// An object SaveManager stores under its Id.
/// </summary>
public interface ISaveable
{
    Guid Id { get; }

    string Serialize();

    void Deserialize(string node);
}
