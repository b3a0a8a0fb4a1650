/*
 * Serializable brand entity; all fields and behavior come from BrandEntityBase.
 */
#region

using System;

#endregion

namespace Jalvovan.Print.Data
{
    [Serializable]
    public class BrandEntity : BrandEntityBase
    {
        #region Constructors

        public BrandEntity() { }

        #endregion
    }
}
