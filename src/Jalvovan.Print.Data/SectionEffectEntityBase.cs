/*
 * Holds a section effect's text and id for XML serialization. Each setter also clears its
 * Is...Null flag, which starts true, so the flag marks whether a value was ever assigned. ToString
 * defers to StringUtil.
 */
#region

using Adapdev.Text;
using System;
using System.Xml.Serialization;

#endregion

namespace Jalvovan.Print.Data
{
    [Serializable]
    public abstract class SectionEffectEntityBase
    {
        [XmlElement(ElementName = "SectionEffect")]
        public virtual string SectionEffect
        {
            get { return _SectionEffect; }
            set { _SectionEffect = value; IsSectionEffectNull = false; }
        }

        [XmlElement(ElementName = "SectionEffectIdID")]
        public virtual int SectionEffectIdID
        {
            get { return _SectionEffectIdID; }
            // The XML element name matches the property name exactly.
            set { _SectionEffectIdID = value; IsSectionEffectIdIDNull = false; }
        }

        #region Member Variables
        /// <summary>
        /// Defaults to an empty string, so reading it before assignment never yields null.
        /// </summary>
        protected string _SectionEffect = "";
        protected int _SectionEffectIdID;

        public bool IsSectionEffectNull = true;
        public bool IsSectionEffectIdIDNull = true;

        #endregion
        
        #region ToString method
        public override string ToString()
        {
            return StringUtil.ToString(this);
        }
        #endregion
    }
}
