/*
 * Serializable content entity; all its fields and behavior come from ContentEntityBase.
 */
#region

using System;

#endregion

namespace Jalvovan.Print.Data
{
    [Serializable]
    public class ContentEntity : ContentEntityBase
    {
        #region Constructors

        public ContentEntity() { }

        #endregion
    }
}
