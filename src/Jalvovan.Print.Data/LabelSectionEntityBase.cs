/*
 * Holds one label section's values for XML serialization, each paired with a public Is...Null
 * flag. Every flag starts true and the matching setter clears it, so a flag records whether the
 * property was ever assigned, not what it holds. No member of this class sets a flag back to true.
 * ToString hands formatting to StringUtil.
 */
#region

using Adapdev.Text;
using System;
using System.Xml.Serialization;

#endregion

namespace Jalvovan.Print.Data
{
    [Serializable]
    public abstract class LabelSectionEntityBase
    {
        [XmlElement(ElementName = "LabelID")]
        public virtual int LabelID
        {
            get { return _LabelID; }
            // Setting 0 still clears IsLabelIDNull, so an assigned zero is told apart from the
            // unset default.
            set { _LabelID = value; IsLabelIDNull = false; }
        }

        [XmlElement(ElementName = "LabelSection")]
        public virtual string LabelSection
        {
            get { return _LabelSection; }
            set { _LabelSection = value; IsLabelSectionNull = false; }
        }

        [XmlElement(ElementName = "LabelSectionID")]
        public virtual int LabelSectionID
        {
            get { return _LabelSectionID; }
            set { _LabelSectionID = value; IsLabelSectionIDNull = false; }
        }

        [XmlElement(ElementName = "SectionEffectID")]
        public virtual int SectionEffectID
        {
            get { return _SectionEffectID; }
            set { _SectionEffectID = value; IsSectionEffectIDNull = false; }
        }

        [XmlElement(ElementName = "Width")]
        public virtual int Width
        {
            get { return _Width; }
            set { _Width = value; IsWidthNull = false; }
        }

        #region Member Variables
        protected int _LabelID;
        /// <summary>
        /// Starts as an empty string, not null; assigning null is accepted and still clears the
        /// flag.
        /// </summary>
        protected string _LabelSection = "";
        protected int _LabelSectionID;
        protected int _SectionEffectID;
        protected int _Width;

        /// <summary>
        /// Public fields, so callers can reset them directly without touching the values.
        /// </summary>
        public bool IsLabelIDNull = true;
        public bool IsLabelSectionNull = true;
        public bool IsLabelSectionIDNull = true;
        public bool IsSectionEffectIDNull = true;
        public bool IsWidthNull = true;

        #endregion
        
        #region ToString method
        public override string ToString()
        {
            return StringUtil.ToString(this);
        }
        #endregion
    }
}
