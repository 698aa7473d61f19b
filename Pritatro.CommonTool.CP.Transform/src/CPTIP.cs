/*
 * Shows a raw byte array as dotted decimal text and parses dotted text back into exactly four
 * bytes.
 */
using System;
using System.Text;
using Pritatro.CommonTool.CpCore;
using Pritatro.CommonTool.DL.Interface;

namespace Pritatro.CommonTool.CP.Transform
{
    class CPTIP : AbsCPT
    {
        /// <summary>
        /// One builder shared by all instances, cleared at the start of each UnPack.
        /// </summary>
        static StringBuilder sbGUIValue = new StringBuilder();
        public override void UnPack(IField dlField)
        {
            sbGUIValue.Remove(0, sbGUIValue.Length);
            byte[] buffer = dlField.CPValue as byte[];
            for (int i = 0; i < buffer.Length; i++)
            {
                sbGUIValue.Append(buffer[i]);
                if (i < 3)
                    sbGUIValue.Append(".");
            }

            (dlField as IStrField).Value = sbGUIValue.ToString();
        }

        public override void Pack(IField dlField)
        {
            string guiValue = (dlField as IStrField).Value;
            byte[] buffer = new byte[4];
            for (int index = 0; index < 3; index++)
            {
                int dotIndex = guiValue.IndexOf(".");
                string substr = guiValue.Substring(0, dotIndex);
                buffer[index] = byte.Parse(substr);
                guiValue = guiValue.Substring(dotIndex + 1);
            }
            buffer[3] = byte.Parse(guiValue);
            dlField.CPValue = buffer;
        }
    }
}
