/*
 * Reads localized strings from the "ZZResourceLib/Resources" resource map through one shared
 * instance. The display-name properties use a lazily created ResourceLoader that follows the app's
 * language settings. Separate helpers build a one-language context, either by editing the app-wide
 * default context or by creating a fresh one.
 */
using System.Collections.Generic;
using Windows.ApplicationModel.Resources;
using Windows.ApplicationModel.Resources.Core;

namespace ALNOVIK.Garvilix.Resource
{

    public class ZZLocalizedNames
    {
        ResourceLoader resourceLoader;
        static ZZLocalizedNames _instance;
        /// <summary>
        /// Creates the shared instance on first read and returns that same object afterwards.
        /// </summary>
        public static ZZLocalizedNames Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ZZLocalizedNames();
                }
                return _instance;
            }
        }
        public static ResourceContext GetAppResourceContextHelper(string lang)
        {
            // This changes the default context itself, so the new language affects every later
            // lookup that uses it, not just this caller's.
            ResourceContext context = ResourceManager.Current.DefaultContext;
            if (context.QualifierValues["Language"] != lang)
            {
                context.QualifierValues["Language"] = lang;
            }

            return context;
        }
        ResourceContext GetResourceContextHelper(string lang)
        {
            // Create our own new resource context that uses one language.
            ResourceContext context = new ResourceContext();
            // Only this new context carries the language, so the app's default context is left
            // unchanged.
            context.Languages = new List<string>() { lang };
            return context;
        }
        void GetAppLibraryNameHelper(string resourceKeyName, out string resourceValue)
        {
            // Built once, then reused by every later lookup on this instance.
            if (resourceLoader == null)
            {
                resourceLoader = new ResourceLoader("ZZResourceLib/Resources");
            }
            resourceValue = resourceLoader.GetString(resourceKeyName);
        }
        void GetLibraryNameHelper(string resourceKeyName, out string resourceValue)
        {
            // Create our own new resource context that uses one language.
            ResourceContext context = GetResourceContextHelper(CurLang);

            // Get resource map subtree
            var resourceMap = ResourceManager.Current.MainResourceMap.GetSubtree("ZZResourceLib/Resources");


            // The key is resolved relative to the "ZZResourceLib/Resources" subtree, using the
            // one-language context.
            resourceValue = resourceMap.GetValue(resourceKeyName, context).ValueAsString;
        }
        public string AppDisplayName
        {
            get
            {
                GetAppLibraryNameHelper("string1", out string name);
                return name;
            }
        }
        public string AppShowName
        {
            get
            {
                // Reads the same key as AppDisplayName, so both properties return the same string.
                GetAppLibraryNameHelper("string1", out string name);
                return name;
            }
        }
        string CurLang="";
    }
    public static class ZZAppName
    {
        static string AppName = "sampleapp";
    }
}
