/*
 * Maps a stored list code to that code's position in a range table and back. The editing field
 * holds an index while the stored value holds the table's code, and a table lookup runs before
 * each conversion.
 */
using System;
using Pritatro.CommonTool.CpCore;
using Pritatro.CommonTool.DL.Interface;
using CMT.Utility;

namespace Pritatro.CommonTool.CP.Transform
{
    class CPTList : AbsCPT
    {
        /// <summary>
        /// Cached range entries, where the entry at position i holds the stored code for list index
        /// i.
        /// </summary>
        private SListRangeItem[] listItems = null;

        public CPTList()
            : base()
        {
        }
        private void GetListRangePerNeed(IField dlField)
        {
            // Loads the table on first use. It reloads on every call when cpField.DimRelated is
            // set and the range table has records, because the lookup passes dlField.Cursor and
            // can return different entries.
            if (listItems == null || (cpField.DimRelated && this.cpField.RangeTable.AllRecords.Count > 0))
            {
                cpField.RangeTable.GetListRange(out listItems, cpField.OwnerCodeplug.ModelId, dlField.Cursor);
            }
        }
        public override void UnPack(IField dlField)
        {
            int iValue;
            if (dlField.CPValue != null)
            {
                if (dlField is IListField && Int32.TryParse(dlField.CPValue.ToString(), out iValue))
                {
                    GetListRangePerNeed(dlField);
                    // With no table, the stored integer is used directly as the index.
                    if (listItems == null)
                    {
                        (dlField as IListField).AbsIndex = iValue;
                        return;
                    }
                    else
                    {
                        // Takes the first matching code: with codes 0, 5 and 10, a stored "5"
                        // gives index 1.
                        for (int i = 0; i < this.listItems.Length; i++)
                        {
                            if (iValue == this.listItems[i].CpValue)
                            {
                                (dlField as IListField).AbsIndex = i;
                                return;
                            }
                        }
                    }
                }
                // Reached when the text does not parse or no code matches. The field is then
                // marked with index -1, which Pack refuses to write.
                LogManager.GetLogger("UnPack_Logger").Error("Transform error:{0}", dlField.FullName);
                (dlField as IListField).AbsIndex = -1;
            }
        }

        public override void Pack(IField dlField)
        {
            int iValue = (dlField as IListField).AbsIndex;
            // Index -1 or an index past the table's end is logged rather than written. With the
            // codes above, index 1 is stored as 5.
            if (dlField is IListField && iValue != -1)
            {
                GetListRangePerNeed(dlField);
                if (listItems == null)
                {
                    dlField.CPValue = iValue;
                    return;
                }
                else if (this.listItems.Length > iValue)
                {
                    dlField.CPValue = this.listItems[iValue].CpValue;
                    return;
                }
            }
            LogManager.GetLogger("Pack_Logger").Error("Transform error:{0}", dlField.FullName);

        }
    }
}
