/*
 * Serializable label section entity; all fields and behavior come from LabelSectionEntityBase.
 */
#region

using System;

#endregion

namespace Jalvovan.Print.Data
{
    [Serializable]
    public class LabelSectionEntity : LabelSectionEntityBase
    {
        #region Constructors

        public LabelSectionEntity() { }

        #endregion
    }
}
