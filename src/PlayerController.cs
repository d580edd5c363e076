/*
 * Holds the game's single saved state: a static PlayerData record that other scripts read and
 * write directly. When the component wakes, the record is loaded from a binary file in the app's
 * persistent data folder, or created with defaults when no file exists. Awake then settles the
 * display language, writes the file back, keeps the screen awake and sets the frame-rate target.
 * Save and Load are static and can be called from anywhere once Data is set. The chip helpers copy
 * per-slot values between Unity transforms and PlayerData's parallel arrays, and a custom binder
 * limits which types the save file may name.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class PlayerController : MonoBehaviour {

    /// <summary>
    /// Set to whichever instance ran Awake most recently; being static, it lets any script reach
    /// the sound toggles without holding a reference.
    /// </summary>
    public static PlayerController Player;
    /// <summary>
    /// The one save record shared by the whole game; it is null until some instance's Awake has
    /// loaded or created it, so reading it earlier throws.
    /// </summary>
    public static PlayerData Data;

    /// <summary>
    /// Parent object whose child AudioSource components are switched by disableSounds and
    /// enableSounds.
    /// </summary>
    public GameObject soundsGroup;


    // Use this for initialization
    void Awake()
    {
        Player = this;

        // Load has to run before SetLanguage, because SetLanguage reads and fills in Data.lang;
        // Save comes last so that the language picked here is written out.
        if (!Load())
        {
            Log.l("Save Game Missing");
            Data = new PlayerData();
        }
        else
        {
            Log.l("Saved Game Loaded");
            StartCoroutine("delayStateChange");
        }

        //set Language
        if (SceneManager.GetActiveScene().name == "SceneIntro")
        {
            // In the intro scene the index is forced to -1, the value SetLanguage treats as unset,
            // so the device language is detected again and any stored choice is replaced.
            Data.lang = (int)Language.NotSet;
        }
        SetLanguage();
        
        // Writes even when nothing was loaded, so a first run leaves a save file holding the
        // defaults and the detected language.
        Save();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // SimpleAnimationScript counts frames rather than seconds, so its timing depends on this
        // target.
        Application.targetFrameRate = 50;
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame: whenever the screen reports portrait dimensions, width and height
        // are swapped and applied full-screen, so 1080x1920 becomes 1920x1080.
        if (Screen.width < Screen.height)
        {
            int h = Screen.height;
            int w = Screen.width;
            Screen.SetResolution(h, w, true);
        }
    }


    IEnumerator delayStateChange()
    {
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// File.Create truncates any earlier save, so the file always holds exactly the current Data.
    /// Changes made through Data or through the chip setters below stay in memory until this runs.
    /// </summary>
    public static void Save()
    {

        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/save.gd");
        bf.Serialize(file, Data);
        file.Close();
        Log.l("Game Saved");
    }

    /// <summary>
    /// Returns false without touching Data when no save exists, or when the file can't be read: it
    /// is cut short, or it names a type the binder refuses. Otherwise it replaces Data with the
    /// deserialized record and returns true.
    /// </summary>
    public static bool Load()
    {
        if (File.Exists(Application.persistentDataPath + "/save.gd"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder is asked to resolve each type name found in the stream before objects of
            // that type are built.
            bf.Binder = new SaveDataBinder();
            using (FileStream file = File.Open(Application.persistentDataPath + "/save.gd", FileMode.Open))
            {
                try
                {
                    Data = (PlayerData)bf.Deserialize(file);
                }
                catch (SerializationException)
                {
                    return false;
                }
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Accepts only PlayerData, Bets.StepType, primitive types, and arrays whose element is one of
    /// these. String is not a primitive type, so a string field would be refused. Any new field
    /// type added to PlayerData must be allowed here as well, or saves containing it fail to load.
    /// </summary>
    private sealed class SaveDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Resolves the name against the assembly recorded in the stream; an unresolvable name
            // leaves type null and falls through to the exception.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            // For arrays the element type is tested, so int[] passes as int and Bets.StepType[]
            // passes as Bets.StepType.
            Type element = (type != null && type.IsArray) ? type.GetElementType() : type;
            if (element != null && (element == typeof(PlayerData) || element == typeof(Bets.StepType) || element.IsPrimitive))
            {
                return type;
            }
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }

    /// <summary>
    /// Replaces the session part of Data (balance, bets, both chip layouts, recent numbers, results
    /// and piggy bank) with a fresh PlayerData's defaults. Settings, tutorial state and reward
    /// timers are kept. Nothing is written to disk until Save is called.
    /// </summary>
    public static void resetPlayerData(bool resetGameDataOnly)
    {
        Data.insertResetValues(new PlayerData());
    }

    /// <summary>
    /// Disables each AudioSource component under soundsGroup rather than changing its volume.
    /// GetComponentsInChildren without arguments skips inactive objects, so sources on objects
    /// inactive at this moment keep their state. Data.sounds is not changed here.
    /// </summary>
    public void disableSounds()
    {
        AudioSource[] sounds = soundsGroup.GetComponentsInChildren<AudioSource>();
        foreach(AudioSource sound in sounds)
        {
            sound.enabled = false;
        }
    }

    /// <summary>
    /// Mirror of disableSounds with the same reach: only sources under currently active objects are
    /// re-enabled.
    /// </summary>
    public void enableSounds()
    {
        AudioSource[] sounds = soundsGroup.GetComponentsInChildren<AudioSource>();
        foreach (AudioSource sound in sounds)
        {
            sound.enabled = true;
        }
    }


    //Position
    public static Vector3 GetSavedLastChipPosition(int id)
    {
        // Rebuilds slot id of the last-bets layout from three parallel float arrays; id must lie
        // in 0..Bets.MAX_CHIPS_IN_LAYOUT - 1, otherwise the array access throws.
        Vector3 pos = new Vector3(Data.savedLastChipsPositionX[id], Data.savedLastChipsPositionY[id], Data.savedLastChipsPositionZ[id]);

        return pos;
    }

    //Scale
    public static Vector3 GetSavedLastChipScale(int id)
    {
        Vector3 scale = new Vector3(Data.savedLastChipsScaleX[id], Data.savedLastChipsScaleY[id], Data.savedLastChipsScaleZ[id]);

        return scale;
    }

    public static Quaternion GetSavedLastChipRotation(int id)
    {
        // Quaternion.Euler reads the three stored values as angles in degrees about x, y and z.
        Quaternion q = Quaternion.Euler(Data.savedLastChipsRotationX[id], Data.savedLastChipsRotationY[id], Data.savedLastChipsRotationZ[id]);

        return q;
    }

    /// <summary>
    /// Copies the transform's local position, its local scale and its local Euler angles into slot
    /// id of the last-bets arrays; only Data in memory changes.
    /// </summary>
    public static void SetSavedLastChipTransform(int id, Transform referenceTransform)
    {
        Data.savedLastChipsPositionX[id] = referenceTransform.localPosition.x;
        Data.savedLastChipsPositionY[id] = referenceTransform.localPosition.y;
        Data.savedLastChipsPositionZ[id] = referenceTransform.localPosition.z;

        Data.savedLastChipsScaleX[id] = referenceTransform.localScale.x;
        Data.savedLastChipsScaleY[id] = referenceTransform.localScale.y;
        Data.savedLastChipsScaleZ[id] = referenceTransform.localScale.z;


        Data.savedLastChipsRotationX[id] = referenceTransform.localEulerAngles.x;
        Data.savedLastChipsRotationY[id] = referenceTransform.localEulerAngles.y;
        Data.savedLastChipsRotationZ[id] = referenceTransform.localEulerAngles.z;

    }

    public static Vector3 GetSavedCurrentChipPosition(int id)
    {
        // Same as the last-bets getters above, but reading the current-layout arrays.
        Vector3 pos = new Vector3(Data.savedCurrentChipsPositionX[id], Data.savedCurrentChipsPositionY[id], Data.savedCurrentChipsPositionZ[id]);

        return pos;
    }

    //Scale
    public static Vector3 GetSavedCurrentChipScale(int id)
    {
        Vector3 scale = new Vector3(Data.savedCurrentChipsScaleX[id], Data.savedCurrentChipsScaleY[id], Data.savedCurrentChipsScaleZ[id]);

        return scale;
    }

    public static Quaternion GetSavedCurrentChipRotation(int id)
    {
        Quaternion q = Quaternion.Euler(Data.savedCurrentChipsRotationX[id], Data.savedCurrentChipsRotationY[id], Data.savedCurrentChipsRotationZ[id]);

        return q;
    }

    /// <summary>
    /// Writes into the current-layout arrays in the same way SetSavedLastChipTransform writes into
    /// the last-bets arrays.
    /// </summary>
    public static void SetSavedCurrentChipTransform(int id, Transform referenceTransform)
    {
        Data.savedCurrentChipsPositionX[id] = referenceTransform.localPosition.x;
        Data.savedCurrentChipsPositionY[id] = referenceTransform.localPosition.y;
        Data.savedCurrentChipsPositionZ[id] = referenceTransform.localPosition.z;

        Data.savedCurrentChipsScaleX[id] = referenceTransform.localScale.x;
        Data.savedCurrentChipsScaleY[id] = referenceTransform.localScale.y;
        Data.savedCurrentChipsScaleZ[id] = referenceTransform.localScale.z;


        Data.savedCurrentChipsRotationX[id] = referenceTransform.localEulerAngles.x;
        Data.savedCurrentChipsRotationY[id] = referenceTransform.localEulerAngles.y;
        Data.savedCurrentChipsRotationZ[id] = referenceTransform.localEulerAngles.z;

    }

    /// <summary>
    /// A stored index is mapped to a SmartLocalization culture code, and any unknown index falls
    /// back to English. When the index is -1, the device language is mapped instead and the result
    /// is stored in Data.lang, so later starts outside the intro scene reuse it. Only English,
    /// German, Spanish, French, Italian and Brazilian Portuguese are handled; every other system
    /// language becomes English.
    /// </summary>
    private void SetLanguage()
    {
        if (Data.lang != (int)Language.NotSet)
        {
            if(Data.lang == (int)Language.English)
            {
                LanguageManager.Instance.ChangeLanguage("en");
            }
            else if(Data.lang == (int)Language.German)
            {
                LanguageManager.Instance.ChangeLanguage("de");
            }
            else if(Data.lang == (int)Language.Spanish)
            {
                LanguageManager.Instance.ChangeLanguage("es");
            }
            else if(Data.lang == (int)Language.French)
            {
                LanguageManager.Instance.ChangeLanguage("fr");
            }
            else if(Data.lang == (int)Language.Italian)
            {
                LanguageManager.Instance.ChangeLanguage("it");
            }
            else if(Data.lang == (int)Language.PortugueseBrazil)
            {
                LanguageManager.Instance.ChangeLanguage("pt-BR");
            }
            else
            {
                LanguageManager.Instance.ChangeLanguage("en");
            }
        }
        else
        {
            if(Application.systemLanguage == SystemLanguage.English)
            {
                LanguageManager.Instance.ChangeLanguage("en");
                Data.lang = (int)Language.English;
            }
            else if(Application.systemLanguage == SystemLanguage.German)
            {
                LanguageManager.Instance.ChangeLanguage("de");
                Data.lang = (int)Language.German;
            }
            else if(Application.systemLanguage == SystemLanguage.Spanish)
            {
                LanguageManager.Instance.ChangeLanguage("es");
                Data.lang = (int)Language.Spanish;
            }
            else if(Application.systemLanguage == SystemLanguage.French)
            {
                LanguageManager.Instance.ChangeLanguage("fr");
                Data.lang = (int)Language.French;
            }
            else if(Application.systemLanguage == SystemLanguage.Italian)
            {
                LanguageManager.Instance.ChangeLanguage("it");
                Data.lang = (int)Language.Italian;
            }
            else if(Application.systemLanguage == SystemLanguage.Portuguese)
            {
                // Unity reports Portuguese without a region, so the Android default
                // java.util.Locale is asked for its name; toString gives forms such as pt_BR or
                // pt_PT.
                AndroidJavaClass clsLocale = new AndroidJavaClass("java/util/Locale");
                AndroidJavaObject objLocale = clsLocale.CallStatic<AndroidJavaObject>("getDefault");
                string language = objLocale.Call<string>("toString");
                // Only the exact name pt_BR selects Brazilian Portuguese; pt_PT, or a name
                // carrying any further suffix, falls back to English.
                if (language.Equals("pt_BR"))
                {
                    LanguageManager.Instance.ChangeLanguage("pt-BR");
                    Data.lang = (int)Language.PortugueseBrazil;
                }
                else
                {
                    LanguageManager.Instance.ChangeLanguage("en");
                    Data.lang = (int)Language.English;
                }
            }
            else
            {
                LanguageManager.Instance.ChangeLanguage("en");
                Data.lang = (int)Language.English;
            }
        }
    }


    /// <summary>
    /// Marked Serializable so BinaryFormatter can write all its fields; on load the fields are
    /// filled straight from the file without running the constructor.
    /// </summary>
    [System.Serializable]
    public class PlayerData
    {
        //global values
        public bool tutorial;
        public int tutorialStep;

        public bool sounds;
        public int lang;
        public float musicVolume;
        public float soundsVolume;

        public long newChipsTime;
        public bool newChipsExpected;
        public bool gameOverEnabled;
        public int notificationIdNewChips;
        /// <summary>
        /// lastLuckySpinDate and dailyRewardLastDate hold DateTime ticks; the constructor starts
        /// both at DateTime.MinValue.Ticks, which is 0.
        /// </summary>
        public long lastLuckySpinDate;
        public int luckySpinMultiplier;
        public int notificationIdFreeSpin;
        public long dailyRewardLastDate;
        public bool dailyRewardClaimed;
        public int dailyRewardCounter;
        /// <summary>
        /// Fifteen notification ids; the constructor sets each to -1, the same starting value as
        /// the single notification id fields above.
        /// </summary>
        public int[] notificationsIdDailyReward = new int[15];

        //session values

        public int balance;
        public int bet;
        public int selectedChipId;
        public bool savedGame;
        public bool emptySpin;
        public bool betsInLayout;

        public bool savedLastBets;
        public int savedLastBetValue;
        public int savedLastChipsCount;
        /// <summary>
        /// The savedLastChips arrays are parallel: index i in each one describes the same chip
        /// slot. All are sized by Bets.MAX_CHIPS_IN_LAYOUT and reached by slot id through the
        /// getters and setters above.
        /// </summary>
        public int[] savedLastChipsId = new int[Bets.MAX_CHIPS_IN_LAYOUT];
        public int[] savedLastChipsValueId = new int[Bets.MAX_CHIPS_IN_LAYOUT];
        public int[] savedLastChipsPositionId = new int[Bets.MAX_CHIPS_IN_LAYOUT];
        public float[] savedLastChipsPositionX = new float[Bets.MAX_CHIPS_IN_LAYOUT];
        public float[] savedLastChipsPositionY = new float[Bets.MAX_CHIPS_IN_LAYOUT];
        public float[] savedLastChipsPositionZ = new float[Bets.MAX_CHIPS_IN_LAYOUT];
        public float[] savedLastChipsScaleX = new float[Bets.MAX_CHIPS_IN_LAYOUT];
        public float[] savedLastChipsScaleY = new float[Bets.MAX_CHIPS_IN_LAYOUT];
        public float[] savedLastChipsScaleZ = new float[Bets.MAX_CHIPS_IN_LAYOUT];
        public float[] savedLastChipsRotationX = new float[Bets.MAX_CHIPS_IN_LAYOUT];
        public float[] savedLastChipsRotationY = new float[Bets.MAX_CHIPS_IN_LAYOUT];
        public float[] savedLastChipsRotationZ = new float[Bets.MAX_CHIPS_IN_LAYOUT];
        public int savedLastChipsStepsCount;
        /// <summary>
        /// Sized by Bets.MAX_STEPS and filled with Bets.StepType.None by the constructor; this enum
        /// is one of the few types the save binder accepts.
        /// </summary>
        public Bets.StepType[] savedLastChipsSteps = new Bets.StepType[Bets.MAX_STEPS];

        //current layout save values
        public int savedCurrentChipsCount;
        /// <summary>
        /// A second, independent set of parallel arrays with the same layout, used for the
        /// current-layout values.
        /// </summary>
        public int[] savedCurrentChipsId = new int[Bets.MAX_CHIPS_IN_LAYOUT];
        public int[] savedCurrentChipsValueId = new int[Bets.MAX_CHIPS_IN_LAYOUT];
        public int[] savedCurrentChipsPositionId = new int[Bets.MAX_CHIPS_IN_LAYOUT];
        public float[] savedCurrentChipsPositionX = new float[Bets.MAX_CHIPS_IN_LAYOUT];
        public float[] savedCurrentChipsPositionY = new float[Bets.MAX_CHIPS_IN_LAYOUT];
        public float[] savedCurrentChipsPositionZ = new float[Bets.MAX_CHIPS_IN_LAYOUT];
        public float[] savedCurrentChipsScaleX = new float[Bets.MAX_CHIPS_IN_LAYOUT];
        public float[] savedCurrentChipsScaleY = new float[Bets.MAX_CHIPS_IN_LAYOUT];
        public float[] savedCurrentChipsScaleZ = new float[Bets.MAX_CHIPS_IN_LAYOUT];
        public float[] savedCurrentChipsRotationX = new float[Bets.MAX_CHIPS_IN_LAYOUT];
        public float[] savedCurrentChipsRotationY = new float[Bets.MAX_CHIPS_IN_LAYOUT];
        public float[] savedCurrentChipsRotationZ = new float[Bets.MAX_CHIPS_IN_LAYOUT];
        public int savedCurrentChipsStepsCount;
        public Bets.StepType[] savedCurrentChipsSteps = new Bets.StepType[Bets.MAX_STEPS];

        //lastNumbers
        public int lastNumbersCount;
        /// <summary>
        /// Sized by LastNumbers.TOTAL_NUMBERS_COUNT; the constructor starts every slot at -1.
        /// </summary>
        public int[] lastNumbers = new int[LastNumbers.TOTAL_NUMBERS_COUNT];

        //last Result
        public int resultLastSpin;
        public int resultSession;

        //piggyBank
        public int piggyBankBalance;
        public float piggyBankPercentage;

        /// <summary>
        /// Builds the first-run state. Every array is reallocated; id slots are set to -1,
        /// coordinates and scales to 0, and steps to None, so untouched slots hold -1 ids rather
        /// than 0.
        /// </summary>
        public PlayerData()
        {
            //new PlayerData state set to default values
            tutorial = true;
            tutorialStep = 0;

            sounds = true;
            lang = (int)Language.NotSet;
            musicVolume = 1;
            soundsVolume = 1;

            newChipsTime = 0;
            newChipsExpected = false;
            gameOverEnabled = true;
            notificationIdNewChips = -1;
            lastLuckySpinDate = DateTime.MinValue.Ticks;
            luckySpinMultiplier = -1;
            notificationIdFreeSpin = -1;
            dailyRewardLastDate = DateTime.MinValue.Ticks;
            dailyRewardClaimed = false;
            dailyRewardCounter = -1;
            notificationsIdDailyReward = new int[15];
            for(int i = 0; i < notificationsIdDailyReward.Length; i++)
            {
                notificationsIdDailyReward[i] = -1;
            }

            // The starting balance comes from Chips.DEFAULT_CHIPS.
            balance = Chips.DEFAULT_CHIPS;
            bet = 0;
            selectedChipId = 0;
            savedGame = false;
            emptySpin = false;
            betsInLayout = false;

            savedLastBets = false;
            savedLastBetValue = 0;
            savedLastChipsCount = 0;
            savedLastChipsId = new int[Bets.MAX_CHIPS_IN_LAYOUT];
            savedLastChipsValueId = new int[Bets.MAX_CHIPS_IN_LAYOUT];
            savedLastChipsPositionId = new int[Bets.MAX_CHIPS_IN_LAYOUT];
            savedLastChipsPositionX = new float[Bets.MAX_CHIPS_IN_LAYOUT];
            savedLastChipsPositionY = new float[Bets.MAX_CHIPS_IN_LAYOUT];
            savedLastChipsPositionZ = new float[Bets.MAX_CHIPS_IN_LAYOUT];
            savedLastChipsScaleX = new float[Bets.MAX_CHIPS_IN_LAYOUT];
            savedLastChipsScaleY = new float[Bets.MAX_CHIPS_IN_LAYOUT];
            savedLastChipsScaleZ = new float[Bets.MAX_CHIPS_IN_LAYOUT];
            savedLastChipsRotationX = new float[Bets.MAX_CHIPS_IN_LAYOUT];
            savedLastChipsRotationY = new float[Bets.MAX_CHIPS_IN_LAYOUT];
            savedLastChipsRotationZ = new float[Bets.MAX_CHIPS_IN_LAYOUT];
            savedLastChipsStepsCount = 0;
            savedLastChipsSteps = new Bets.StepType[Bets.MAX_STEPS];

            for (int i = 0; i < Bets.MAX_CHIPS_IN_LAYOUT; i++)
            {
                savedLastChipsId[i] = -1;
                savedLastChipsValueId[i] = -1;
                savedLastChipsPositionId[i] = -1;
                savedLastChipsPositionX[i] = 0f;
                savedLastChipsPositionY[i] = 0f;
                savedLastChipsPositionZ[i] = 0f;
                savedLastChipsScaleX[i] = 0f;
                savedLastChipsScaleY[i] = 0f;
                savedLastChipsScaleZ[i] = 0f;
                savedLastChipsRotationX[i] = 0f;
                savedLastChipsRotationY[i] = 0f;
                savedLastChipsRotationZ[i] = 0f;
            }
            for(int i = 0; i < Bets.MAX_STEPS; i++)
            {
                savedLastChipsSteps[i] = Bets.StepType.None;
            }

            //current layout save values
            savedCurrentChipsCount = 0;
            savedCurrentChipsId = new int[Bets.MAX_CHIPS_IN_LAYOUT];
            savedCurrentChipsValueId = new int[Bets.MAX_CHIPS_IN_LAYOUT];
            savedCurrentChipsPositionId = new int[Bets.MAX_CHIPS_IN_LAYOUT];
            savedCurrentChipsPositionX = new float[Bets.MAX_CHIPS_IN_LAYOUT];
            savedCurrentChipsPositionY = new float[Bets.MAX_CHIPS_IN_LAYOUT];
            savedCurrentChipsPositionZ = new float[Bets.MAX_CHIPS_IN_LAYOUT];
            savedCurrentChipsScaleX = new float[Bets.MAX_CHIPS_IN_LAYOUT];
            savedCurrentChipsScaleY = new float[Bets.MAX_CHIPS_IN_LAYOUT];
            savedCurrentChipsScaleZ = new float[Bets.MAX_CHIPS_IN_LAYOUT];
            savedCurrentChipsRotationX = new float[Bets.MAX_CHIPS_IN_LAYOUT];
            savedCurrentChipsRotationY = new float[Bets.MAX_CHIPS_IN_LAYOUT];
            savedCurrentChipsRotationZ = new float[Bets.MAX_CHIPS_IN_LAYOUT];
            savedCurrentChipsStepsCount = 0;
            savedCurrentChipsSteps = new Bets.StepType[Bets.MAX_STEPS];

            for (int i = 0; i < Bets.MAX_CHIPS_IN_LAYOUT; i++)
            {
                savedCurrentChipsId[i] = -1;
                savedCurrentChipsValueId[i] = -1;
                savedCurrentChipsPositionId[i] = -1;
                savedCurrentChipsPositionX[i] = 0f;
                savedCurrentChipsPositionY[i] = 0f;
                savedCurrentChipsPositionZ[i] = 0f;
                savedCurrentChipsScaleX[i] = 0f;
                savedCurrentChipsScaleY[i] = 0f;
                savedCurrentChipsScaleZ[i] = 0f;
                savedCurrentChipsRotationX[i] = 0f;
                savedCurrentChipsRotationY[i] = 0f;
                savedCurrentChipsRotationZ[i] = 0f;
            }
            for (int i = 0; i < Bets.MAX_STEPS; i++)
            {
                savedCurrentChipsSteps[i] = Bets.StepType.None;
            }

            //lastNumbers
            lastNumbersCount = 0;
            lastNumbers = new int[LastNumbers.TOTAL_NUMBERS_COUNT];
            for(int i = 0; i < lastNumbers.Length; i++)
            {
                lastNumbers[i] = -1;
            }

            //last Result
            resultLastSpin = 0;
            resultSession = 0;

            //piggyBank
            piggyBankBalance = 0;
            piggyBankPercentage = 100;
        }

        /// <summary>
        /// Copies every session field from pd and leaves the tutorial, sound, language, volume,
        /// chip-timer, lucky-spin, notification and daily-reward fields as they are. Arrays are
        /// taken by reference, not copied, so afterwards this object and pd share them.
        /// </summary>
        public void insertResetValues(PlayerData pd)
        {
            balance = pd.balance;
            bet = pd.bet;
            selectedChipId = pd.selectedChipId;
            savedGame = pd.savedGame;
            emptySpin = pd.emptySpin;
            betsInLayout = pd.betsInLayout;

            savedLastBets = pd.savedLastBets;
            savedLastBetValue = pd.savedLastBetValue;
            savedLastChipsCount = pd.savedLastChipsCount;
            savedLastChipsId = pd.savedLastChipsId;
            savedLastChipsValueId = pd.savedLastChipsValueId;
            savedLastChipsPositionId = pd.savedLastChipsPositionId;
            savedLastChipsPositionX = pd.savedLastChipsPositionX;
            savedLastChipsPositionY = pd.savedLastChipsPositionY;
            savedLastChipsPositionZ = pd.savedLastChipsPositionZ;
            savedLastChipsScaleX = pd.savedLastChipsScaleX;
            savedLastChipsScaleY = pd.savedLastChipsScaleY;
            savedLastChipsScaleZ = pd.savedLastChipsScaleZ;
            savedLastChipsRotationX = pd.savedLastChipsRotationX;
            savedLastChipsRotationY = pd.savedLastChipsRotationY;
            savedLastChipsRotationZ = pd.savedLastChipsRotationZ;
            savedLastChipsStepsCount = pd.savedLastChipsStepsCount;
            savedLastChipsSteps = pd.savedLastChipsSteps;

            //current layout save values
            savedCurrentChipsCount = pd.savedCurrentChipsCount;
            savedCurrentChipsId = pd.savedCurrentChipsId;
            savedCurrentChipsValueId = pd.savedCurrentChipsValueId;
            savedCurrentChipsPositionId = pd.savedCurrentChipsPositionId;
            savedCurrentChipsPositionX = pd.savedCurrentChipsPositionX;
            savedCurrentChipsPositionY = pd.savedCurrentChipsPositionY;
            savedCurrentChipsPositionZ = pd.savedCurrentChipsPositionZ;
            savedCurrentChipsScaleX = pd.savedCurrentChipsScaleX;
            savedCurrentChipsScaleY = pd.savedCurrentChipsScaleY;
            savedCurrentChipsScaleZ = pd.savedCurrentChipsScaleZ;
            savedCurrentChipsRotationX = pd.savedCurrentChipsRotationX;
            savedCurrentChipsRotationY = pd.savedCurrentChipsRotationY;
            savedCurrentChipsRotationZ = pd.savedCurrentChipsRotationZ;
            savedCurrentChipsStepsCount = pd.savedCurrentChipsStepsCount;
            savedCurrentChipsSteps = pd.savedCurrentChipsSteps;

            //lastNumbers
            lastNumbersCount = pd.lastNumbersCount;
            lastNumbers = pd.lastNumbers;

            //last Result
            resultLastSpin = pd.resultLastSpin;
            resultSession = pd.resultSession;

            //piggyBank
            piggyBankBalance = pd.piggyBankBalance;
            piggyBankPercentage = pd.piggyBankPercentage;

        }
    }

}
