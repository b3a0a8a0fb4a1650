/*
 * Stores one content record: colours and a text effect as strings, ids named like the brand and
 * column type keys, the content text, a description, a Custom flag and an owner. Every property
 * setter writes its backing field and clears the matching Is...Null flag. The flags begin true, so
 * they show which columns a caller or deserializer has assigned. ToString is passed to Adapdev's
 * StringUtil.
 */
using System;
using System.Xml.Serialization;


using Adapdev;
using Adapdev.Text;
namespace Jalvovan.Print.Data
{
	///
	/// ContentEntityBase
	///
	/// NOTE: Generated from Adapdev.DataEntityBase.cst!
	[Serializable]
	public abstract class ContentEntityBase
	{
		///
		/// Members for Properties that read from and write to DAO Entitiy
		///
		#region Local members
		
		protected string _BackColor = "";
		protected int _BrandID;
		protected int _ColumnTypeID;
		protected string _Content = "";
		protected int _ContentID;
		protected bool _Custom;
		protected string _Description = "";
		protected string _ForeColor = "";
		protected string _TextEffect = "";
		/// <summary>
		/// Unlike the other string fields, _Owner has no initializer, so Owner returns null rather
		/// than "" until it is set.
		/// </summary>
		protected string _Owner;
		#endregion
		
		
		///
		/// DAO Properties that represent Table Columns
		///
		#region Table Column Properties
		
		[XmlElement(ElementName="BackColor")]
		public virtual string BackColor
		{
			get { return _BackColor; }
			set 
			{
				_BackColor = value; 
				IsBackColorNull = false;
			}
		}

		[XmlElement(ElementName="BrandID")]
		public virtual int BrandID
		{
			get { return _BrandID; }
			set 
			{
				_BrandID = value; 
				// Assigning 0 here still clears IsBrandIDNull, so a false flag does not mean the
				// id is non-zero.
				IsBrandIDNull = false;
			}
		}

		[XmlElement(ElementName="ColumnTypeID")]
		public virtual int ColumnTypeID
		{
			get { return _ColumnTypeID; }
			set 
			{
				_ColumnTypeID = value; 
				IsColumnTypeIDNull = false;
			}
		}

		[XmlElement(ElementName="Content")]
		public virtual string Content
		{
			get { return _Content; }
			set 
			{
				_Content = value; 
				IsContentNull = false;
			}
		}

		[XmlElement(ElementName="ContentID")]
		public virtual int ContentID
		{
			get { return _ContentID; }
			set 
			{
				_ContentID = value; 
				IsContentIDNull = false;
			}
		}

		[XmlElement(ElementName="Custom")]
		public virtual bool Custom
		{
			get { return _Custom; }
			set 
			{
				_Custom = value; 
				IsCustomNull = false;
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

		[XmlElement(ElementName="ForeColor")]
		public virtual string ForeColor
		{
			get { return _ForeColor; }
			set 
			{
				_ForeColor = value; 
				IsForeColorNull = false;
			}
		}

		[XmlElement(ElementName="TextEffect")]
		public virtual string TextEffect
		{
			get { return _TextEffect; }
			set 
			{
				_TextEffect = value; 
				IsTextEffectNull = false;
			}
		}

		[XmlElement(ElementName="Owner")]
		public virtual string Owner
		{
			get { return _Owner; }
			set 
			{
				// The setter accepts null and still clears IsOwnerNull, so a false flag does not
				// guarantee a non-null Owner.
				_Owner = value; 
				IsOwnerNull = false;
			}
		}
		#endregion
		
		public override string ToString()
		{
			return Adapdev.Text.StringUtil.ToString(this);
		}

		#region Null Properties for Data Columns
		
		/// <summary>
		/// There are ten flags, one per property; all are true at construction and are only ever
		/// cleared by the setters above.
		/// </summary>
		public bool IsBackColorNull = true;
		public bool IsBrandIDNull = true;
		public bool IsColumnTypeIDNull = true;
		public bool IsContentNull = true;
		public bool IsContentIDNull = true;
		public bool IsCustomNull = true;
		public bool IsDescriptionNull = true;
		public bool IsForeColorNull = true;
		public bool IsTextEffectNull = true;
		public bool IsOwnerNull = true;
		#endregion
		
	}
}
