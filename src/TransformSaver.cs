/*
 * Saves this object's world position and Euler angles as JSON for SaveManager and restores them on
 * load. It uses the same text-backed Guid Id as FSMVariableSaver.
 */
using System;
using LitJson;
using UnityEngine;

public class TransformSaver : MonoBehaviour, ISaveable {
    [SerializeField]
    [HideInInspector]
    private string _textId;
    private Guid _id;
    
    public Guid Id {
        get {
            if ( _id == Guid.Empty && !string.IsNullOrEmpty( _textId ) ) {
                _id = new Guid( _textId );
            }
            return _id;
        }
    }

    public void Generate() {
        _id = Guid.NewGuid();
        _textId = Id.ToString();
    }

    public string Serialize() {
        Debug.Log( gameObject.name+":"+Id );
        // Each vector becomes "x!y!z" text; for example, (1.5, 2, -3) gives "1.5!2!-3".
        TransformFormat format = new TransformFormat {
            Position = transform.position.Serialize(),
            Rotation = transform.eulerAngles.Serialize()
        };
        return JsonMapper.ToJson(format);
    }

    public void Deserialize( string node ) {
        Debug.Log( node );
        TransformFormat format = JsonMapper.ToObject<TransformFormat>(node);
        transform.position = Vector3Serializer.Deserialize( format.Position );
        // Position is set before rotation, and both are world-space values, matching what
        // Serialize read.
        transform.eulerAngles = Vector3Serializer.Deserialize( format.Rotation );
    }

    private class TransformFormat {
        public string Position { get; set; }
        public string Rotation { get; set; }
    }
}
