/*
 * Holds one label's height, paddings, id and name, plus a list of its sections. Each of the five
 * column properties has a setter that clears a matching Is...Null flag, which starts true.
 * ToString is passed to Adapdev's StringUtil.
 */
using System;
using System.Xml.Serialization;


using Adapdev;
using Adapdev.Text;

using System.Collections.Generic;
namespace Jalvovan.Print.Data
{
	///
	/// LabelEntityBase
	///
	/// NOTE: Generated from Adapdev.DataEntityBase.cst!
	[Serializable]
	public abstract class LabelEntityBase
	{
		///
		/// Members for Properties that read from and write to DAO Entitiy
		///
		#region Local members
		
		protected int _Height;
		protected int _HorizantalPadding;
		protected int _LabelID;
		protected string _LabelName = "";
		protected int _VerticalPadding;

        /// <summary>
        /// This is a plain auto-property with no flag and no initializer, so it is null until set;
        /// LabelDAO fills it with the label's sections ordered by Id.
        /// </summary>
        public IList<LabelSectionEntity> LabelSectionByLabelID { get; set; }
		#endregion
		
		
		///
		/// DAO Properties that represent Table Columns
		///
		#region Table Column Properties
		
		[XmlElement(ElementName="Height")]
		public virtual int Height
		{
			get { return _Height; }
			set 
			{
				_Height = value; 
				IsHeightNull = false;
			}
		}

		[XmlElement(ElementName="HorizantalPadding")]
		public virtual int HorizantalPadding
		{
			get { return _HorizantalPadding; }
			set 
			{
				_HorizantalPadding = value; 
				// The spelling HorizantalPadding is shared by the XML element name and by
				// LabelDAO's mapping and DataTable column, so renaming it affects all of them.
				IsHorizantalPaddingNull = false;
			}
		}

		[XmlElement(ElementName="LabelID")]
		public virtual int LabelID
		{
			get { return _LabelID; }
			set 
			{
				_LabelID = value; 
				IsLabelIDNull = false;
			}
		}

		[XmlElement(ElementName="LabelName")]
		public virtual string LabelName
		{
			get { return _LabelName; }
			set 
			{
				_LabelName = value; 
				IsLabelNameNull = false;
			}
		}

		[XmlElement(ElementName="VerticalPadding")]
		public virtual int VerticalPadding
		{
			get { return _VerticalPadding; }
			set 
			{
				_VerticalPadding = value; 
				IsVerticalPaddingNull = false;
			}
		}
		#endregion
		
		public override string ToString()
		{
			return Adapdev.Text.StringUtil.ToString(this);
		}

		#region Null Properties for Data Columns
		
		/// <summary>
		/// There are five flags, one per column property; the section list has none.
		/// </summary>
		public bool IsHeightNull = true;
		public bool IsHorizantalPaddingNull = true;
		public bool IsLabelIDNull = true;
		public bool IsLabelNameNull = true;
		public bool IsVerticalPaddingNull = true;
		#endregion
		
	}
}
