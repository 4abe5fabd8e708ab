/*
 * Loads comma-separated translation files and looks up text by category, language and id. In the
 * editor outside play mode, Awake rebuilds the file list from the Resources Localization folders,
 * with one category per folder and one language per file. In play mode it parses those files into
 * the static translations table, which Localize reads from any instance. Localize needs a
 * play-mode Awake to have filled that table first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

[ExecuteInEditMode]
public class LocalizationManager : MonoBehaviour {

    public enum TranslationCategory
    {
        Gameplay = 0,
        UI = 1,
        GDPR = 2
    }
    [Header("This Component Will Fetch Translation Files @ Resources\\Localization, And Executes In Edit Mode")]
    public List<LocalizationDirectory> localizationFiles;
    private void Awake()
    {
        if (!Application.isPlaying)
        {
            localizationFiles = LocalizationFilesInitiator();
        }
        else
        {
            translations = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();

            foreach (LocalizationDirectory loc in localizationFiles)
            {
                Dictionary<string, Dictionary<string, string>> _languagues = new Dictionary<string, Dictionary<string, string>>();
                foreach (LocalizationFile file in loc.files)
                {

                    if (file.textfile != null)
                    {
                        // Add throws if two files in one category share a language id. Files whose
                        // asset is null are skipped.
                        _languagues.Add(file.languageId, ParseFile(file.textfile));
                    }
                }
                // When two entries share a category, the first one's languages are kept and the
                // later ones are dropped.
                if (!translations.ContainsKey(loc.category))
                {
                    translations.Add(loc.category, _languagues);
                }
            }
        }
    }

    public string Localize(string originalText, string category, string id)
    {
        if (!translations.ContainsKey(category))
            return originalText;

        string languageId = PreciseLocale.GetLanguage();

        if (!translations[category].ContainsKey(languageId))
        {

            //if full languageId not found looks for just the language
            languageId = PreciseLocale.GetLanguageID();

            if (!translations[category].ContainsKey(languageId))
            {

                //if none found assigns english
                languageId = "en";
            }
        }


        if (string.IsNullOrEmpty(languageId))
            return originalText;

        // Indexing throws KeyNotFoundException when the chosen language, including the "en"
        // fallback, is absent from the category, or when id is not in that language's entries.
        return translations[category][languageId][id];
    }

	 Dictionary<string, string> ParseFile(TextAsset localization)
	{
		// Lines are split on any line ending (\r\n, \n or \r), whatever the running platform's.
		string[] fileLines = localization.text.Split(new[] { "\r\n", "\n", "\r" },StringSplitOptions.None);
		
		Dictionary<string, string> entries = new Dictionary<string, string>();
		foreach (string line in fileLines)
		{
			// Splitting at the first comma only keeps commas in the value. The line "hello","Hi,
			// there" gives key hello and value Hi, there once every double quote is stripped.
			string[] keyAndValue = line.Split(new[] { "," },2,StringSplitOptions.None);
			
			for (int i = 0; i < keyAndValue.Length; i++)
			{
				keyAndValue[i] = keyAndValue[i].Replace("\"", string.Empty);
			}

			// Lines without a comma, such as blank ones, are dropped, and a repeated key keeps its
			// first value.
			if (keyAndValue.Length > 1 && !entries.ContainsKey(keyAndValue[0]))
			entries.Add(keyAndValue[0], keyAndValue[1]);

		}
		return entries;
	}
    /// <summary>
    /// Keyed by category, then language id, then text id. It is static so every instance shares one
    /// table.
    /// </summary>
    public static Dictionary<string, Dictionary<string, Dictionary<string, string>>> translations;

    private static List<LocalizationDirectory> LocalizationFilesInitiator()
    {
        var filesList = new List<LocalizationDirectory>();
        var localizationDirectory = new DirectoryInfo(Application.dataPath + "\\Resources\\Localization");

        foreach (var dir in localizationDirectory.GetDirectories())
        {

            var localizationFilesList = new List<LocalizationFile>();
            var currentDirFiles = new DirectoryInfo(Application.dataPath + "\\Resources\\Localization\\" + dir.Name);
            foreach (FileInfo file in currentDirFiles.GetFiles())
            {
                if (!file.FullName.Contains(".meta"))
                {
                    // The file name up to its first dot is both the Resources path stem and the
                    // language id, so en.csv loads as language en. Files whose path contains .meta
                    // are skipped.
                    var localizationFile = (TextAsset)Resources.Load("Localization\\" + dir.Name + "\\" + file.Name.Split('.')[0], typeof(TextAsset));
                    localizationFilesList.Add(new LocalizationFile(file.Name.Split('.')[0], localizationFile));
                }
            }

            filesList.Add(new LocalizationDirectory(dir.Name, localizationFilesList));
        }

        return filesList;
    }
    [System.Serializable]
    public class LocalizationFile
    {
        public string languageId;
        public TextAsset textfile;

        public LocalizationFile(string lang_, TextAsset txt)
        {
            this.languageId = lang_;
            this.textfile = txt;
        }
    }
    [System.Serializable]
    public class LocalizationDirectory
    {
        public string category;
        public List<LocalizationFile> files;

        public LocalizationDirectory(string category_, List<LocalizationFile> files_)
        {
            this.category = category_;
            this.files = files_;
        }
    }
}
