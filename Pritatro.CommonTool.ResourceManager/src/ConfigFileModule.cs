//PRQA S 3053 EOF
using System;
using System.Collections;
using System.IO;
using Pritatro.CommonTool.ConfigManager;
using Pritatro.CommonTool.ConfigManager.Attributes;
using Pritatro.CommonTool.ConfigManager.Modules;

namespace Pritatro.CommonTool.ResourceManager
{
	/// <summary>
	/// Because the module is matched through its ModuleType name, the declared name is what
	/// configuration files use to select it.
	/// </summary>
	[ModuleType("ConfigFile")]
	internal class ConfigFileModule: AbstractModule
	{

		/// <summary>
		/// Bound from the required "path" XML attribute, which may be absolute or relative.
		/// </summary>
		[XmlMemberAttribute("path",IsRequired=true)]
		private string path;

		public override object BuildItem(object owner, ArrayList subItem)
		{
			// IsPathRooted is also true for a path with no drive, such as \cfg\a.xml, which is
			// then returned unchanged.
			if (Path.IsPathRooted(path))
			{
				// If a full path is specified, we expect the path to point to the desired configuration file
				return path;
			}
			else
			{
				// Otherwise, we assume that the given relative path is relative to the configuration file 
				// tool.xml. This means that if we use PlugIn.FileName as the base path for building the 
				// configuration file path, it looks like this: 
				// <base directoryName of tool.xml>\<base directoryName of tool.xml>
				// So instead we use only the base directory of tool.xml as the base path.

				//PRQA S 1368 1
				String toolDirectory = Path.GetDirectoryName(this.PlugIn.FileName);

				//PRQA S 1368 2
				InternalFileService fileService = new InternalFileService();
				// The relative path is appended directly to whatever GetDirectoryNameWithSeparator
				// returns for the plug-in file's folder. No Path.Combine is used, so segments like
				// .. stay as written.
				return fileService.GetDirectoryNameWithSeparator(toolDirectory) + path;
			}
		}

	}
}
