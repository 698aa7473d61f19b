/*
 * Converts a five-byte raw date (year within century, month, day, hour, minute) into a DateTime
 * string and back; seconds are always zero.
 */
using System;
using Pritatro.CommonTool.CpCore;
using Pritatro.CommonTool.DL.Interface;

namespace Pritatro.CommonTool.CP.Transform
{
    class CPTDate : AbsCPT
    {
        public override void UnPack(IField dlField)
        {
            byte[] date = dlField.CPValue as byte[];
            int year = date[0];
            // Two-digit year pivot: below 90 means the 2000s, otherwise the 1900s. For example,
            // bytes {5,3,14,9,30} give 2005-03-14 09:30:00, and 95 gives 1995.
            year = (year < 90 ? 2000 : 1900);
            DateTime dateValue = new DateTime(Convert.ToInt32(date[0]) + year, Convert.ToInt32(date[1]), Convert.ToInt32(date[2]), Convert.ToInt32(date[3]), Convert.ToInt32(date[4]), 0);
            (dlField as IStrField).Value = dateValue.ToString();
        }

        public override void Pack(IField dlField)
        {
            DateTime dateValue = DateTime.Parse((dlField as IStrField).Value); 
            int year = dateValue.Year;
            byte[] date = new byte[5];
            // Keeps only the year within the century, so 1995 is stored as 95. Seconds from the
            // parsed text are dropped.
            year = year % 100;
            byte yearOfCentury = (byte)year;
            date[0] = yearOfCentury; 
            byte month = (byte)dateValue.Month;
            date[1] = month;
            byte day = (byte)dateValue.Day;
            date[2] = day;
            byte hour = (byte)dateValue.Hour;
            date[3] = hour;
            byte minute = (byte)dateValue.Minute;
            date[4] = minute;
            dlField.CPValue = date;
            
        }
    }
}
