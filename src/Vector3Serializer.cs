/*
 * Converts a Vector3 to "x!y!z" text and back.
 */
using UnityEngine;

public static class Vector3Serializer {

    public static string Serialize( this Vector3 vector ) {
        return vector.x + "!" + vector.y + "!" + vector.z;
    }

    public static Vector3 Deserialize( string vector ) {
        // Expects at least three '!'-separated parts that float.Parse accepts.
        string[] parts = vector.Split( '!' );
        return new Vector3( float.Parse( parts[0] ), float.Parse( parts[1] ), float.Parse( parts[2] ) );
    }
}
