#region

using System;

#endregion

namespace Jalvovan.Print.Data
{
    /// <summary>
    /// Serializable section effect entity; all fields and behavior come from
    /// SectionEffectEntityBase.
    /// </summary>
    [Serializable]
    public class SectionEffectEntity : SectionEffectEntityBase
    {
        #region Constructors

        public SectionEffectEntity() { }

        #endregion
    }
}
