/*
 * Serializable label entity; all fields and behavior come from LabelEntityBase.
 */
#region

using System;

#endregion

namespace Jalvovan.Print.Data
{
    [Serializable]
    public class LabelEntity : LabelEntityBase
    {
        #region Constructors

        public LabelEntity() { }

        #endregion
    }
}
