/*
 * Recursively collects file paths that match a mask, depth-first, listing a folder's own files
 * before those of its subfolders.
 */
using System;
using System.Collections.Specialized;
using System.IO;

namespace  Pritatro.CommonTool.ResourceManager
{

	public class FileSystem
	{

		public FileSystem()
		{
		}

		public StringCollection SearchDirectory(string directory, string filemask)
		{
			if(Directory.Exists(directory))
			{
				StringCollection all = new StringCollection();
				this.SearchDirectory(directory, filemask, all);
				return all;
			}		
			// A missing directory yields null, not an empty collection.
			return null;
		}

		private void SearchDirectory(string directory, string filemask, StringCollection resultfiles)
		{
			string[] files =  null;
						
			// Any error ends only this folder's work. Files already added stay, and sibling
			// folders continue because each call catches its own errors.
			try
			{
				// A null mask lists every file.
				if(filemask!=null)
					files = Directory.GetFiles(directory,filemask);
				else
					files = Directory.GetFiles(directory);

				foreach(string f in files)
					resultfiles.Add(f);
				
				string[] dirs = Directory.GetDirectories(directory);
				if(dirs.Length != 0)
				{
					foreach(string d in dirs)
					{
						this.SearchDirectory(d, filemask, resultfiles);
					}
				}
			}
			catch(Exception)
			{
			}
		}
	}
}
