/*
 * Holds one column type record: a name, an id, a content effect string, and minimum and maximum
 * widths for both the column and its content. Each property setter stores its value and clears the
 * matching Is...Null flag, which starts true, so the flags record which columns have been assigned
 * since construction. ToString is delegated to Adapdev's StringUtil.
 */
using System;
using System.Xml.Serialization;


using Adapdev;
using Adapdev.Text;
namespace Jalvovan.Print.Data
{
	///
	/// ColumnTypeEntityBase
	///
	/// NOTE: Generated from Adapdev.DataEntityBase.cst!
	[Serializable]
	public abstract class ColumnTypeEntityBase
	{
		///
		/// Members for Properties that read from and write to DAO Entitiy
		///
		#region Local members
		
		protected string _ColumnType = "";
		protected int _ColumnTypeID;
		protected string _ContentEffect = "";
		/// <summary>
		/// No setter compares a minimum with its maximum, so a MinColumnWidth above MaxColumnWidth
		/// (for example 40 and 30) is stored exactly as given.
		/// </summary>
		protected int _MaxColumnWidth;
		protected int _MaxContentWidth;
		protected int _MinColumnWidth;
		protected int _MinContentWidth;
		#endregion
		
		
		///
		/// DAO Properties that represent Table Columns
		///
		#region Table Column Properties
		
		[XmlElement(ElementName="ColumnType")]
		public virtual string ColumnType
		{
			get { return _ColumnType; }
			set 
			{
				_ColumnType = value; 
				// Setting an empty string still marks the column as present, because the flag
				// tracks assignment, not content.
				IsColumnTypeNull = false;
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

		[XmlElement(ElementName="ContentEffect")]
		public virtual string ContentEffect
		{
			get { return _ContentEffect; }
			set 
			{
				_ContentEffect = value; 
				IsContentEffectNull = false;
			}
		}

		[XmlElement(ElementName="MaxColumnWidth")]
		public virtual int MaxColumnWidth
		{
			get { return _MaxColumnWidth; }
			set 
			{
				_MaxColumnWidth = value; 
				IsMaxColumnWidthNull = false;
			}
		}

		[XmlElement(ElementName="MaxContentWidth")]
		public virtual int MaxContentWidth
		{
			get { return _MaxContentWidth; }
			set 
			{
				_MaxContentWidth = value; 
				IsMaxContentWidthNull = false;
			}
		}

		[XmlElement(ElementName="MinColumnWidth")]
		public virtual int MinColumnWidth
		{
			get { return _MinColumnWidth; }
			set 
			{
				_MinColumnWidth = value; 
				IsMinColumnWidthNull = false;
			}
		}

		[XmlElement(ElementName="MinContentWidth")]
		public virtual int MinContentWidth
		{
			get { return _MinContentWidth; }
			set 
			{
				_MinContentWidth = value; 
				IsMinContentWidthNull = false;
			}
		}
		#endregion
		
		public override string ToString()
		{
			return Adapdev.Text.StringUtil.ToString(this);
		}

		#region Null Properties for Data Columns
		
		/// <summary>
		/// All seven flags start true, so a new instance reports every column as null even though
		/// the backing fields already hold "" or 0.
		/// </summary>
		public bool IsColumnTypeNull = true;
		public bool IsColumnTypeIDNull = true;
		public bool IsContentEffectNull = true;
		public bool IsMaxColumnWidthNull = true;
		public bool IsMaxContentWidthNull = true;
		public bool IsMinColumnWidthNull = true;
		public bool IsMinContentWidthNull = true;
		#endregion
		
	}
}
