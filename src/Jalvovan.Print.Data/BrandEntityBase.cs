/*
 * Carries one brand record's columns as serializable fields. Each property is paired with a public
 * Is...Null flag that starts true and is cleared by that property's setter, so callers can tell a
 * column that was never assigned from one that holds its default "", 0 or false. ToString hands
 * the whole object to Adapdev's StringUtil for formatting.
 */
using System;
using System.Xml.Serialization;


using Adapdev;
using Adapdev.Text;
namespace Jalvovan.Print.Data
{
	///
	/// BrandEntityBase
	///
	/// NOTE: Generated from Adapdev.DataEntityBase.cst!
	[Serializable]
	public abstract class BrandEntityBase
	{
		///
		/// Members for Properties that read from and write to DAO Entitiy
		///
		#region Local members
		
		protected int _BrandID;
		protected string _BrandName = "";
		protected string _Code = "";
		protected bool _Default;
		protected string _Description = "";
		#endregion
		
		
		///
		/// DAO Properties that represent Table Columns
		///
		#region Table Column Properties
		
		[XmlElement(ElementName="BrandID")]
		public virtual int BrandID
		{
			get { return _BrandID; }
			set 
			{
				_BrandID = value; 
				// Any assignment clears the flag, including one that stores 0, and nothing in this
				// class sets it back to true.
				IsBrandIDNull = false;
			}
		}

		[XmlElement(ElementName="BrandName")]
		public virtual string BrandName
		{
			get { return _BrandName; }
			set 
			{
				_BrandName = value; 
				IsBrandNameNull = false;
			}
		}

		[XmlElement(ElementName="Code")]
		public virtual string Code
		{
			get { return _Code; }
			set 
			{
				_Code = value; 
				IsCodeNull = false;
			}
		}

		[XmlElement(ElementName="Default")]
		public virtual bool Default
		{
			get { return _Default; }
			set 
			{
				_Default = value; 
				IsDefaultNull = false;
			}
		}

		[XmlElement(ElementName="Description")]
		public virtual string Description
		{
			get { return _Description; }
			set 
			{
				_Description = value; 
				IsDescriptionNull = false;
			}
		}
		#endregion
		
		public override string ToString()
		{
			return Adapdev.Text.StringUtil.ToString(this);
		}

		#region Null Properties for Data Columns
		
		/// <summary>
		/// These are public fields rather than properties; they are set to true at construction and
		/// read directly by callers.
		/// </summary>
		public bool IsBrandIDNull = true;
		public bool IsBrandNameNull = true;
		public bool IsCodeNull = true;
		public bool IsDefaultNull = true;
		public bool IsDescriptionNull = true;
		#endregion
		
	}
}
