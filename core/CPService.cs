/*
 * Models of the opened codeplugs, registered from their definitions and found by model and version.
 */
using System.Collections.Generic;

namespace Pritatro.CommonTool.CPService
{
    public class CpModel
    {
        public string Model;
        public string Version;
        public string Series;
        public string Codepage;
    }

    public class CpModelInfor
    {
        private readonly Dictionary<string, CpModel> models = new Dictionary<string, CpModel>();

        public void Register(CpModel model)
        {
            models[model.Model + "/" + model.Version] = model;
        }

        /// <summary>
        /// Returns null for a model and version that no opened definition names.
        /// </summary>
        public CpModel GetCpModel(string model, string version)
        {
            CpModel cpModel;
            models.TryGetValue(model + "/" + version, out cpModel);
            return cpModel;
        }
    }

    public static class CPServiceFactory
    {
        public static readonly CpModelInfor CpModelInfor = new CpModelInfor();
    }
}
