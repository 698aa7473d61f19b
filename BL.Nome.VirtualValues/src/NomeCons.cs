/*
 * Constants of the Nome radios: the programmable-button table and the 2-watt VHF start frequency.
 */
using System.Collections;

namespace BL.Nome.Constants
{
    public static class NomeCons
    {
        /// <summary>
        /// Start frequency in Hz of the 2-watt VHF models, which their model block does not hold.
        /// </summary>
        public const long VHF2WSTARTFREQ = 151820000;

        public static class BtnItem
        {
            /// <summary>
            /// Button function value to {title resource key, path of the setting it selects}.
            /// </summary>
            public static readonly Hashtable BTNNAMETABLE = new Hashtable
            {
                { 1, new[] { "TPresetChannel1", "/root/DynamicBlock/preset_channels0" } },
                { 2, new[] { "TPresetChannel2", "/root/DynamicBlock/preset_channels1" } }
            };
        }
    }
}
