/*
 * Loads translated values into memory once and serves them by key and language. The singleton
 * builds a ResourceService on first use and loads every *.resources file found under ..\resources,
 * relative to the application base folder. Each file's language is the second dot-separated part
 * of its name, and its entries are merged into that language's table in m_Resource. A lookup
 * returns the stored string, or the key itself when nothing fits.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Resources;
using System.IO;
using System.Windows.Forms;
using Pritatro.CommonTool.ConfigManager;

namespace Pritatro.CommonTool.ResourceManager
{
	public class ResourceServiceSingleton
	{
		private static ResourceService  m_ResourceService = null;
		/// <summary>
		/// The first call creates and loads the service. The field is set before loading, so if
		/// loading threw, later calls return that same instance without reloading.
		/// </summary>
		public static IResourceService  LanguageResource()
		{
			if (m_ResourceService == null)
				CreateResourceService();

			return m_ResourceService;
		}

		private static void CreateResourceService()
		{
			m_ResourceService = new ResourceService();
			// With a base folder of C:\app\bin\ this gives C:\app\bin\..\resources, which is the
			// resources folder beside bin.
			string resourceDirectory = AppDomain.CurrentDomain.BaseDirectory + @"..\resources";
			m_ResourceService.InitResource(resourceDirectory);
		}
	}

	internal class ResourceService:IResourceService
	{
        /// <summary>
        /// Language used when none is given; it must equal the second name segment of a loaded
        /// file, as in Strings.Fen_us.resources.
        /// </summary>
        private static string DEFAULT_LANGUAGE = "Fen_us";
		/// <summary>
		/// Maps each language name to a Hashtable of trimmed resource keys to values.
		/// </summary>
		public Hashtable m_Resource = new Hashtable();

		public ResourceService()
		{		
		}

        /// <summary>
        /// Returns the stored value only when its runtime type equals type exactly. A null ID gives
        /// an empty string. An empty ID, an unknown language, a missing key or another type gives
        /// back the ID.
        /// </summary>
        private object GetObjectByID(string resourceID,Type type,string lang)
		{
            if (resourceID == null)
            {
                return string.Empty;
            }
			if( "" != resourceID && m_Resource != null && m_Resource.ContainsKey(lang) )
			{
                Hashtable strLangRes = m_Resource[lang] as Hashtable;
                    
                if(strLangRes.ContainsKey(resourceID))
				{
                    object o = strLangRes[resourceID];

                    if( type == o.GetType() )
                        return strLangRes[resourceID];
				}
			}
			return resourceID;
		}

		public string GetString(string resourceID)
		{
			return GetString(resourceID,DEFAULT_LANGUAGE);
		}

        /// <summary>
        /// A null ID comes back as null, because the lookup yields an empty string and that falls
        /// back to the ID. A stored empty string also yields the key. Any failure is rethrown as a
        /// plain Exception naming the key, without the original exception attached.
        /// </summary>
        public string GetString(string resourceID, string lang)
		{
			try
			{
               string result = GetObjectByID(resourceID,typeof(string),lang).ToString();
               if(string.IsNullOrEmpty(result))
               {
                  return resourceID;
               }
               return result;
			}
			catch
			{
                throw new Exception("Can not access string resource:" + resourceID);
            }
        }

		public void InitResource(string resourceDirectory)
		{                       
			// The search is recursive, so files in subfolders load too, and a second call merges
			// more files into the same tables.
			string filemask = "*.resources";
			this.LoadResourceFiles(resourceDirectory, filemask);
		}

		private void LoadResxFiles(string resourceDirectory, string filemask)
		{
			StringCollection  files = new StringCollection();
			FileSystem filesystem = new FileSystem();
			
			try
			{
				//get all the resource (.resx) files in the directory
				files = filesystem.SearchDirectory(resourceDirectory, filemask);
				// A missing directory makes files null, so this throws and the catch below wraps
				// it.
				if(files.Count != 0 )
				{	
					//loop all the resource files
					foreach(string filename in files)
					{
						if(File.Exists(filename))
						{
                            //use the indexof('.') to get the resource file's lanauge
                            string[] nameParts = Path.GetFileNameWithoutExtension(filename).Split(new char[] { '.'});
                            if (nameParts.Length > 1) {
                                Hashtable strLangRes = null;
                                if (this.m_Resource.ContainsKey(nameParts[1])) {
                                    strLangRes = m_Resource[nameParts[1]] as Hashtable;
                                }
                                else
                                {
                                    // 3.Create >= lang string resource hashtable{key(lang),value}
                                    strLangRes = new Hashtable();
                                    m_Resource.Add(nameParts[1], strLangRes);
                                }
                                // 6.Add >= a string resource{key(langID),value}

                                //get all the resource objects 
                                ResXResourceReader resx = new ResXResourceReader(filename);
                                foreach (DictionaryEntry entry in resx) {
                                    strLangRes[entry.Key.ToString().Trim()] = entry.Value;
                                }
                                resx.Close();
                            }
                            
                        }
					}
				}
			}
			catch(Exception e)
			{
				throw new Exception("Can't get the resource from directory :" + resourceDirectory + ", reason:\n" + e.ToString());
			}
		}

        /// <summary>
        /// If the directory is missing, SearchDirectory returns null and the loop throws, which
        /// surfaces as the wrapped exception naming the directory.
        /// </summary>
        private void LoadResourceFiles(string resourceDirectory, string filemask) {
            StringCollection files = new StringCollection();
            FileSystem filesystem = new FileSystem();

            try {
                //get all the resource (.resources) files in the directory
                files = filesystem.SearchDirectory(resourceDirectory, filemask);
                //loop all the resource files
                foreach (string filename in files) {
                    if (File.Exists(filename)) {
                        //use the indexof('.') to get the resource file's lanauge
                        string[] nameParts = Path.GetFileNameWithoutExtension(filename).Split(new char[] { '.' });
                        // Names without a dot are skipped. For Strings.Fen_us.resources, the name
                        // without extension splits into Strings and Fen_us, and any segments after
                        // the second are ignored.
                        if (nameParts.Length > 1) {
                            Hashtable strLangRes = null;
                            if (this.m_Resource.ContainsKey(nameParts[1])) {
                                strLangRes = m_Resource[nameParts[1]] as Hashtable;
                            }
                            else {
                                // 3.Create >= lang string resource hashtable{key(lang),value}
                                strLangRes = new Hashtable();
                                m_Resource.Add(nameParts[1], strLangRes);
                            }
                            // 6.Add >= a string resource{key(langID),value}

                            //get all the resource objects 
                            using (ResourceReader resourceReader = new ResourceReader(filename)) {
                                foreach (DictionaryEntry entry in resourceReader) {
                                    // When two files share a language and key, the file read later in
                                    // search order wins.
                                    strLangRes[entry.Key.ToString().Trim()] = entry.Value;
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception e) {
                throw new Exception("Can't get the resource from directory :" + resourceDirectory + ", reason:\n" + e.ToString());
            }
        }        
    }
}
