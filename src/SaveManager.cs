/*
 * Collects every active MonoBehaviour that implements ISaveable and writes each one's own
 * serialized string under its Guid into one JSON file in the persistent data path. On load it
 * feeds each string back to the object with the same Id. When the scene starts in load mode,
 * loading waits a few frames behind a black overlay, then removes the object named LevelLoader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;

public class SaveManager : MonoBehaviour {
    public static SaveManager Instance;

    public static List<Guid> Ids = new List<Guid>();
    private Texture2D _loadingTexture;
    private bool _loadComplete;

    void Awake() {
        // Only the first manager to wake sets Instance and builds the overlay texture; later ones
        // return before either.
        if ( Instance != null ) {
            return;
        }
        _loadComplete = false;
        Instance = this;

        // A 1x1 black texture that OnGUI stretches over the whole screen until loading ends.
        _loadingTexture = new Texture2D( 1, 1 );
        _loadingTexture.SetPixel( 0, 0, Color.black );
        _loadingTexture.Apply();
    }

    // Use this for initialization
    void Start() {
        Debug.Log( "Start Save Manager" );
        // Load mode keeps the overlay up until WaitFrames finishes; otherwise it is never drawn.
        if ( TemporaryInformation.SharedInformation.LoadSave ) {
            _loadComplete = false;
            StartCoroutine( WaitFrames() );
        }
        else {
            _loadComplete = true;
        }
    }

    private IEnumerator WaitFrames() {
        // Objects present when the scene loaded have run Start by the end of the first frame, so
        // waiting three frame ends lets them set up before Load overwrites their state.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        Debug.Log("Start Loading");
        Load();
        GameObject go = GameObject.Find("LevelLoader");
        if ( go != null ) {
            Destroy( go );
        }
        _loadComplete = true;
    }

    void OnGUI() {
        if ( _loadComplete ) {
            return;
        }
        // The rect starts at -10 and is Screen.width+10 wide, so it runs from just off the left
        // edge to exactly the right edge, and likewise for height.
        GUI.DrawTexture( new Rect( -10f, -10f, Screen.width+10, Screen.height+10 ), _loadingTexture );
    }

    public void Save() {
        JsonWriter writer = new JsonWriter();
        UnityEngine.Object[] objects = FindObjectsOfType( typeof(MonoBehaviour) );
        ISaveable[] instances = objects
            .Where( k => k.GetType().GetInterfaces().Any( l => l == typeof( ISaveable ) ) )
            .Select( t => t as ISaveable )
            .ToArray();

        writer.WriteObjectStart();
        writer.WritePropertyName( "Saves" );
        writer.WriteArrayStart();

        foreach ( ISaveable instance in instances ) {
            // Objects with no generated Id cannot be matched on load, and an empty string carries
            // nothing to restore.
            if ( instance.Id == Guid.Empty ) {
                continue;
            }
            string variable = instance.Serialize();
            if ( string.IsNullOrEmpty( variable ) ) {
                continue;
            }
            writer.WriteObjectStart();
            writer.WritePropertyName( "Id" );
            writer.Write( instance.Id.ToString() );
            writer.WritePropertyName( "Object" );
            // The object's JSON is written as a string value, so Load hands the same text back
            // unchanged to Deserialize.
            writer.Write( variable );
            writer.WriteObjectEnd();
        }

        writer.WriteArrayEnd();
        writer.WriteObjectEnd();

        WriteSave( writer.ToString() );
        // Records the current scene name alongside the file.
        PlayerPrefs.SetString( "SaveGameLevel", Application.loadedLevelName );
        PlayerPrefs.Save();
    }

    public void Load() {
        Debug.Log( Application.persistentDataPath + "/save.sv" );
        string content = ReadSave();
        if ( string.IsNullOrEmpty( content ) ) {
            Debug.Log("File not exist");
            return;
        }
        UnityEngine.Object[] objects = FindObjectsOfType( typeof( MonoBehaviour ) );
        ISaveable[] instances = objects
            .Where(k => k.GetType().GetInterfaces().Any(l => l == typeof(ISaveable)))
            .Select(t => t as ISaveable)
            .ToArray();
        
        SaveArrayFormat arrayFormat = JsonMapper.ToObject<SaveArrayFormat>(content);
        Debug.Log( arrayFormat.Saves.Length );
        foreach ( SaveFormat obj in arrayFormat.Saves ) {
            SaveFormat format = obj;
            // Matches on the Guid text, since both sides come from Guid.ToString; entries whose
            // object is not in the scene are ignored.
            ISaveable instance = instances.FirstOrDefault( g => g.Id.ToString() == format.Id );
            if ( instance == null ) {
                continue;
            }
            instance.Deserialize( format.Object );
        }
        
        Debug.Log( "Load complete" );
    }

    public static void WriteSave( string content ) {
        Debug.Log( Application.persistentDataPath + "/save.sv" );
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes( content );
        using ( FileStream stream = new FileStream(Application.persistentDataPath + "/save.sv", FileMode.Create, FileAccess.Write, FileShare.None, 256, true ) ) {
            // EndWrite waits for the asynchronous write to finish, so the file is complete before
            // the stream is disposed.
            stream.EndWrite( stream.BeginWrite( bytes, 0, bytes.Length, WriteCallback, null ) );
        }
    }

    private static void WriteCallback(IAsyncResult ar) {
        Debug.Log( "Save complete" );
    }

    public static string ReadSave() {
        if ( !File.Exists( Application.persistentDataPath + "/save.sv" ) ) {
            // An empty result makes Load return without touching any object.
            return string.Empty;
        }
        
        return File.ReadAllText(Application.persistentDataPath + "/save.sv" );
    }

    private class SaveArrayFormat {
        public SaveFormat[] Saves { get; set; }
    }

    private class SaveFormat {
        public string Id { get; set; }
        public string Object { get; set; }
    }
}
