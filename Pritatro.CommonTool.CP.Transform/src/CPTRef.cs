/*
 * Moves a reference setting between a stored integer and a reference field's index. It logs an
 * error naming the field when the field type does not match or the stored text is not an integer.
 */
using System;
using Pritatro.CommonTool.CpCore;
using Pritatro.CommonTool.DL.Interface;
using CMT.Utility;

namespace Pritatro.CommonTool.CP.Transform
{
    public class CPTRef : AbsCPT
    {
        public CPTRef()
            : base()
        {
        }

        public override void UnPack(IField dlField)
        {
            int iValue;
            if (dlField.CPValue != null)
            {
                // Stored text such as "7" sets index 7. A null stored value leaves the index
                // unchanged.
                if (dlField is IRefField && Int32.TryParse(dlField.CPValue.ToString(), out iValue))
                {
                    (dlField as IRefField).AbsIndex = iValue;
                }
                else
                {
                    LogManager.GetLogger("UnPack_Logger").Error("Transform error:{0}", dlField.FullName);
                }
            }
        }
        public override void Pack(IField dlField)
        {
            if (dlField is IRefField)
            {
                // Unlike list fields, no range table is consulted, so the index itself is stored.
                dlField.CPValue = (dlField as IRefField).AbsIndex;
            }
            else
            {
                LogManager.GetLogger("Pack_Logger").Error("Transform error:{0}", dlField.FullName);
            }
        }
    }
}
