/*
 * Serializable column type entity; all fields and behavior come from ColumnTypeEntityBase.
 */
#region

using System;

#endregion

namespace Jalvovan.Print.Data
{
    [Serializable]
    public class ColumnTypeEntity : ColumnTypeEntityBase
    {
        #region Constructors

        public ColumnTypeEntity() { }

        #endregion
    }
}
