#region

using Adapdev.Data;
using System;

#endregion

namespace Jalvovan.Print.Data
{
    [Serializable]
    public class SectionEffectEntity : SectionEffectEntityBase
    {
        #region Constructors

        public SectionEffectEntity() { }

        #endregion
    }
}
