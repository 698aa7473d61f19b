/*
 * Contract for looking up a text by key, optionally per language.
 */
namespace Pritatro.CommonTool.ResourceManager
{
	public interface IResourceService
	{
		string GetString(string resourceID);
		string GetString(string resourceID, string lang);
	}
}
