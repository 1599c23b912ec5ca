/*
 * Persists GameData as one binary file under Application.persistentDataPath using BinaryFormatter.
 * saveData overwrites the file on each call. loadData deserializes the file when it exists and
 * deletes it if deserialization throws. It then falls back to a fresh GameData reset to defaults
 * when nothing valid was loaded or the stored version differs from the version a new GameData
 * carries.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Service;

public class MainMenuInteractor : IMainMenuInteractor
{
    // Bynary serializer
    #region binary serialize
    protected BinaryFormatter bf;
    FileStream file;
    
    public MainMenuInteractor()
    {
        // Set before the formatter is created; Mono reads this variable to make serialization
        // reflection-based.
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        if (bf == null)
            bf = new BinaryFormatter();
    }
    
    public void Initialize(IMainMenuPresenter presenter = null)
    {
        // Repeats the constructor setup and creates the formatter only if it is still missing.
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        if (bf == null)
            bf = new BinaryFormatter();
    }
    
    public void saveData(GameData data)
    {
        file = File.Open(Application.persistentDataPath 
                            + "/FileName.dat", FileMode.Create);
        bf.Serialize(file, data);
        file.Close();
    }
    
    public GameData loadData()
    {
        GameData data = new GameData();
        
        // The expected version is taken from a fresh instance before data may be replaced by the
        // loaded object.
        int currentVersion = data.version;

        if (File.Exists(Application.persistentDataPath 
                        + "/FileName.dat"))
        {
            file = File.Open(Application.persistentDataPath 
                                + "/FileName.dat", FileMode.Open);

            try
            {
                data = (GameData) bf.Deserialize(file);
                file.Close();
            }
            catch
            {
                // couldn't load file, it will be deleted
                file.Close();
                // After a failed load, data is still the fresh GameData, so the check below
                // decides whether defaults are applied.
                deleteData();
            }
        }

        // For example, a file saved with version 3 while new data carries version 4 is discarded
        // and replaced with defaults.
        if (!data.created || data.version != currentVersion)
        {
            data = new GameData();
            Debug.Log("created new Data File", true);
            data.resetToDefaults();
        }
        else
        {
            Debug.Log("Data File ver. " + currentVersion, true);
        }

        return data;
    }
    
    public void deleteData() {
        if (File.Exists(Application.persistentDataPath 
                    + "/FileName.dat"))
        {
            File.Delete(Application.persistentDataPath 
                + "/FileName.dat");
            Debug.Log("Deleted", false);
        }
    }
    #endregion
}
