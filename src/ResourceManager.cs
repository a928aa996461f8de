using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Pritebex.Toolkit;

namespace Pritebex
{
    /// <summary>
    /// The resource manager will localize the specified type.
    /// </summary>
    internal sealed class ResourceManager : IResourceLoader
    {
        /// <summary>
        /// Resolved through the locator; the static constructor registers the one instance.
        /// </summary>
        public static ResourceManager Current
        {
            get
            {
                return (ResourceManager)ServiceLocator.GetInstance<IResourceLoader>();
            }
        }

        private const string DEFAULT_CULTURE_NAME = "en-US";
        private const string LOCALIZATION_FOLDER = "Resources/L10N/";
        private const string LOCALIZATION_FILE_TYPE = ".xaml";
        /// <summary>
        /// Two-letter ISO codes whose cultures are shown right to left.
        /// </summary>
        private static readonly string[] TwoLetterRightToLeftLanguages;

        static ResourceManager()
        {
            TwoLetterRightToLeftLanguages = new string[] { "ar" };
            ResourceManager instance = new ResourceManager();
            ServiceLocator.Register<IResourceLoader>(instance);
        }

        private ResourceManager()
        {
            // Initialize the culture.
            CurrentCulture = Settings.Culture;
            if (CurrentCulture == null)
            {
                // Clears cached culture data so the current OS UI language is read again.
                CultureInfo.CurrentUICulture.ClearCachedData();
                CurrentCulture = CultureInfo.CurrentUICulture;
            }
        }

        #region IResourceLoader implements

        public CultureInfo CurrentCulture
        {
            get { return _cultureInfo; }
            set
            {
                _cultureInfo = value;
            }
        }

        public FlowDirection FlowDirection
        {
            get
            {
                string name = CurrentCulture != null ? CurrentCulture.TwoLetterISOLanguageName : null;
                // Only the language part is compared, so every Arabic regional culture is right to
                // left.
                if (name != null && Array.Find(TwoLetterRightToLeftLanguages, s => name == s) != null)
                    return FlowDirection.RightToLeft;

                return FlowDirection.LeftToRight;
            }
        }

        #endregion

        /// <summary>
        /// Get the localization resource.
        /// </summary>
        /// <param name="id">The name of the resource dictionary file.</param>
        /// <param name="key">The key of the specified resource.</param>
        /// <returns>The value correspondes to the key.</returns>
        public T GetLocalizationResource<T>(string id, string key)
        {
            // The resource was designed to a global static resource. but due to the
            // MS implements resource designer bugs, the localization resource must
            // be a local resource. At the run time of WPF, the local resource was 
            // removed when the xaml was unloaded, that is unreasonable.
            // To resolve these problem, we must rewrite this function and use weak 
            // ref on cache the resources.

            ResourceDictionary dictionary = GetLocalizationResource(id);
            // Throws KeyNotFoundException when the key is missing, and InvalidCastException when
            // the type does not match.
            return (T)dictionary[key];
        }

        public ImageSource GetImage(string path)
        {
            // Create source. 
            Uri uriSource = Assembly.GetCallingAssembly().GetFullPackUri(path);

            BitmapImage bi = new BitmapImage();
            // BitmapImage.UriSorce must be in a BeginInit/EndInit block.
            bi.BeginInit();
            bi.UriSource = uriSource;
            bi.EndInit();
            // Freezing makes the image read-only and usable across threads.
            bi.Freeze();

            return bi;
        }

        /// <summary>
        /// Get the resource dictionary by the specified id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ResourceDictionary GetLocalizationResource(string id)
        {
            WeakReference reference;
            ResourceDictionary cached = null;
            // Entries are weak, so dictionaries nobody uses can be collected; a dead entry is
            // reloaded and replaced. Target is read once, so a collection cannot clear it after
            // the check.
            if (!_l10nResources.TryGetValue(id, out reference) || (cached = (ResourceDictionary)reference.Target) == null)
            {
                ResourceDictionary dictionary = LoadLocalizationResource(id);
                _l10nResources[id] = new WeakReference(dictionary);
                return dictionary;
            }

            return cached;
        }

        /// <summary>
        /// Get the current application specified help file.
        /// </summary>
        /// <returns></returns>
        public string GetHelpFile()
        {
            string cultureName = CurrentCulture != null ? CurrentCulture.Name : DEFAULT_CULTURE_NAME;
            return GetLocalizationHelpFile(cultureName) ?? GetLocalizationHelpFile(DEFAULT_CULTURE_NAME);
        }

        /// <summary>
        /// Loads Resources/L10N/{id}.{culture}.xaml. If that is missing, it falls back to another
        /// culture for the same language and switches CurrentCulture to it.
        /// </summary>
        private ResourceDictionary LoadLocalizationResource(string id)
        {
            // Create a localization resource dictionary and return it.
            string cultureName = CurrentCulture != null ? CurrentCulture.Name : DEFAULT_CULTURE_NAME;
            ResourceDictionary resourceDictionary = new ResourceDictionary();
            try
            {
                resourceDictionary.Source = GetLocalizationResourceUri(id, cultureName);
            }
            catch (IOException e)
            {
                // If the resource not found by region name, try to find by language name.
                Logging.Warn(e.ToString());
                // Runs only when CurrentCulture is set. A null culture already means en-US, so a
                // failure there goes on to the rethrow.
                string language = CurrentCulture.TwoLetterISOLanguageName;
                string similarCulture = GetSimilarCultureName(id, language);

                // If the resource file found by language has a different culture name,
                // switch the CurrentCulture and retry.
                if (string.Compare(similarCulture, cultureName, true) != 0)
                {
                    // Changes CurrentCulture for all later loads, for example from fr-CA to fr-FR
                    // when only the fr-FR file exists.
                    CurrentCulture = new CultureInfo(similarCulture);
                    resourceDictionary.Source = GetLocalizationResourceUri(id, similarCulture);
                }
                else
                {
                    // Rethrows when the fallback would load the same culture, which avoids trying
                    // it twice.
                    throw;
                }
            }

            return resourceDictionary;
        }
       
        /// <summary>
        /// Finds the first compiled resource whose name starts with the folder, the id and the
        /// language, and returns its culture part. It returns en-US when nothing matches.
        /// </summary>
        private string GetSimilarCultureName(string id, string language)
        {
            // If the culture is null, return DEFAULT_CULTURE_NAME directly.
            if (CurrentCulture == null)
                return DEFAULT_CULTURE_NAME;

            // Query the file in current assembly's resource.
            string similarCultureName = DEFAULT_CULTURE_NAME;

            Assembly assembly = Application.ResourceAssembly;
            // The language code must end the match, so "fi" does not match "strings.fil-PH".
            string prefix = string.Format("{0}{1}.{2}", LOCALIZATION_FOLDER, id, language);

            string resourceName = assembly.GetName().Name + ".g.resources";
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            using (var reader = new ResourceReader(stream))
            {
                // Keys in .g.resources are lowercase, so the match ignores case.
                var query = from p in reader.OfType<DictionaryEntry>()
                            let name = (string)p.Key
                            where name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
                                && !char.IsLetter(name, prefix.Length)
                            select name.Substring(LOCALIZATION_FOLDER.Length);

                // Take the first matching entry, if any.
                string entry = query.FirstOrDefault();
                if (entry != null)
                {
                    // For the entry "main.fr-fr.xaml" with id "main": start is 5, length is 15 - 5
                    // - 5 = 5, which gives "fr-fr".
                    int startIndex = id.Length + 1;

                    /* Extracted from "id.cultureName.xaml", we need 
                     * cultureName only.
                     */
                    similarCultureName = entry.Substring(startIndex,
                        entry.Length - startIndex - LOCALIZATION_FILE_TYPE.Length);
                }
            }

            return similarCultureName;
        }

        private Uri GetLocalizationResourceUri(string id, string cultureName)
        {
            Assembly assembly = Application.ResourceAssembly;
            string localizationUriString = string.Format("{0}{1}.{2}{3}",
                LOCALIZATION_FOLDER, id, cultureName, LOCALIZATION_FILE_TYPE);

            return assembly.GetFullPackUri(localizationUriString);
        }

        /// <summary>
        /// Tries Help.{culture}.rtf, then .txt, then .xaml next to the executable, and returns null
        /// when none exists.
        /// </summary>
        private string GetLocalizationHelpFile(string cultureName)
        {
            string executingFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string helpFolder = Path.Combine(executingFolder, "Help");
            string helpFile = Path.Combine(helpFolder, string.Format("Help.{0}.rtf", cultureName));
            if (File.Exists(helpFile))
                return helpFile;

            Logging.Warn("Unable to find the help file: {0}", helpFile);
            helpFile = Path.Combine(helpFolder, string.Format("Help.{0}.txt", cultureName));
            if (File.Exists(helpFile))
                return helpFile;

            Logging.Warn("Unable to find the help file: {0}", helpFile);
            helpFile = Path.Combine(helpFolder, string.Format("Help.{0}.xaml", cultureName));
            if (File.Exists(helpFile))
                return helpFile;

            Logging.Warn("Unable to find the help file: {0}", helpFile);
            return null;
        }

        private CultureInfo _cultureInfo;
        private Dictionary<string, WeakReference> _l10nResources = new Dictionary<string, WeakReference>();
    }
}
