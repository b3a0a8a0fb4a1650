using System;
using System.Collections.Generic;
using Adapdev;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using EFDataProvider;

namespace Jalvovan.Print.Data
{
	/// <summary>
	/// This object represents the properties and methods of a Content.
	/// </summary>
	public class ContentDAO
	{
		#region Constants
		/// <summary>
		/// These names become the DataTable columns in SelectAllDataSet, and the tests expect this
		/// spelling.
		/// </summary>
		public static readonly string COLUMN_BACKCOLOR = "BackColor";
		public static readonly string COLUMN_BRANDID = "BrandID";
		public static readonly string COLUMN_COLUMNTYPEID = "ColumnTypeID";
		public static readonly string COLUMN_CONTENT = "Content";
		public static readonly string COLUMN_CONTENTID = "ContentID";
		public static readonly string COLUMN_CUSTOM = "Custom";
		public static readonly string COLUMN_DESCRIPTION = "Description";
		public static readonly string COLUMN_FORECOLOR = "ForeColor";
		public static readonly string COLUMN_TEXTEFFECT = "TextEffect";
		public static readonly string COLUMN_OWNER = "Owner";
		public static readonly string TABLE_PRIMARYKEY = "ContentID";
		public static readonly string TABLE_NAME = "Content";
		/// <summary>
		/// SelectAllDataSet names its DataSet from DbConstants.DATABASE_NAME, not from this field.
		/// </summary>
		public static readonly string DATABASE_NAME = "";
		#endregion

		#region Properties

		#endregion

		#region Constructors

		#endregion

		#region Methods

		#region SelectAll
		/// <summary>
		/// This method is used to return all the records in the database.
		/// </summary>
		/// <returns>A collection of ContentEntity objects.</returns>
		public List<ContentEntity> SelectAll()
		{
			// Reads open WelsaLorContextEx, while Save, Update and Delete open WelsaLorContext.
			using (var db = new WelsaLorContextEx())
			{
				// The projection is an expression, so it becomes part of the query. ToList must
				// run inside the using block, because a deferred query cannot run once the context
				// is disposed.
				var selectedRecords = db.Contents.Select(MapToContentEntity());
				List<ContentEntity> contentList = selectedRecords.ToList();
				return contentList;
			}
		}
		#endregion

		#region SelectCustomByTypeAndOwner
		/// <summary>
		/// This method is used to return the records of an owner for a column type.
		/// </summary>
		/// <returns>A collection of ContentEntity objects.</returns>
		public List<ContentEntity> SelectCustomByOwnerAndType(int columnTypeID, string owner)
		{
			using (var db = new WelsaLorContextEx())
			{
				// A row must match both owner and column type.
				var selectedRecords = db.Contents
									  .Where(o => o.Owner == owner && o.ColumnTypeId == columnTypeID)
									  .Select(MapToContentEntity());
				List<ContentEntity> contentList = selectedRecords.ToList();
				return contentList;
			}
		}
		#endregion
		
		#region SelectById
		/// <summary>
		/// This method is used to return an item based upon its primary key.
		/// </summary>
		/// <param name="contentID"></param>
		/// <returns>A ContentEntity object.</returns>
		public ContentEntity SelectById(int contentID)
		{
			using (var db = new WelsaLorContextEx())
			{
				var selectedRecords = db.Contents
									  .Where(o => o.Id == contentID)
									  .Select(MapToContentEntity());
				// Returns null when no row has this ID.
				ContentEntity content = selectedRecords.FirstOrDefault();
				return content;
			}
		}
		#endregion

		#region Save
		/// <summary>
		/// This method is used to save a Entity model to the datastore. 
		/// </summary>
		/// <param name="entity">The Entity model to save.</param>
		public void Save(ContentEntity entity)
		{
			// Mapping happens before the context opens. The Id is copied from ContentID as given.
			Content dbEntity = MapToContent(entity);
			using (var db = new WelsaLorContext())
			{
				db.Contents.Add(dbEntity);
				db.SaveChanges();
			}
		}
		#endregion

		#region Update
		/// <summary>
		/// This method is used to save an EntityModel model to the datastore. 
		/// </summary>
		/// <param name="source">The Entity model to save.</param>
		public void Update(ContentEntity source)
		{
			using (var db = new WelsaLorContext())
			{
				// Loads the row tracked by this same context and copies onto it, so SaveChanges
				// writes the changes. An unknown ID does nothing and does not throw.
				var target = GetContentById(db, source.ContentID);
				if (target != null)
				{
					MapToContent(source, target);
					db.SaveChanges();
				}
			}
		}

		#endregion

		#region Delete
		/// <summary>
		/// This method is used to delete a record from the datastore.
		/// </summary>
		/// <param name="contentID">The key of the record to delete.</param>
		public void Delete(int contentID)
		{
			using (var db = new WelsaLorContext())
			{
				// An unknown ID does nothing and does not throw.
				var target = GetContentById(db, contentID);
				if (target != null)
				{
					db.Contents.Remove(target);
					db.SaveChanges();
				}
			}
		}
		#endregion

		#region GetContentById

		/// <summary>
		/// Takes the caller's context, so the returned row is tracked there. Update and Delete rely
		/// on that for SaveChanges to see it.
		/// </summary>
		private Content GetContentById(WelsaLorContext db, int id)
		{
			var content = (from o in db.Contents
							where o.Id == id
							select o).FirstOrDefault();
			return content;
		}
		#endregion

		#region SelectAllByColumnTypeID
		/// <summary>
		/// This method is used to return all records for a field combonation from the datastore.
		/// </summary>
		/// <param name="id">The columnTypeID</param>
		/// <returns>The IList&lt;ContentEntity&gt; representing the results.</returns>
		public IList<ContentEntity> SelectAllByColumnTypeID(int id)
		{
			using (var db = new WelsaLorContextEx())
			{
				var selectedRecords = db.Contents
									  .Where(o => o.ColumnTypeId == id)
									  .Select(MapToContentEntity());
				List<ContentEntity> contentList = selectedRecords.ToList();
				return contentList;
			}
		}
		#endregion

		#region SelectAllByBrandID
		/// <summary>
		/// This method is used to return all records for a field combonation from the datastore.
		/// </summary>
		/// <param name="id">The BrandID</param>
		/// <returns>The IList&lt;ContentEntity&gt; representing the results.</returns>
		public IList<ContentEntity> SelectAllByBrandID(int id)
		{
			using (var db = new WelsaLorContextEx())
			{
				var selectedRecords = db.Contents
									  .Where(o => o.BrandId == id)
									  .Select(MapToContentEntity());
				List<ContentEntity> contentList = selectedRecords.ToList();
				return contentList;
			}
		}
		#endregion

		#region SelectAllDataSet

		/// <summary>
		/// This method is used to return all the records in the database.
		/// </summary>
		/// <returns>A dataset of all the records found</returns>
		public DataSet SelectAllDataSet()
		{
			using (var db = new WelsaLorContextEx())
			{
				// Every row is loaded before the table is built.
				var selectedRecords = db.Contents.Select(MapToContentEntity()).ToList();

				// Columns added by name only are string-typed, so values are stored as text, for
				// example Custom as "True". The column order must match the object array below.
				DataTable table = new DataTable(TABLE_NAME);
				table.Columns.Add(COLUMN_CONTENTID);
				table.Columns.Add(COLUMN_CONTENT);
				table.Columns.Add(COLUMN_DESCRIPTION);
				table.Columns.Add(COLUMN_FORECOLOR);
				table.Columns.Add(COLUMN_BACKCOLOR);
				table.Columns.Add(COLUMN_TEXTEFFECT);
				table.Columns.Add(COLUMN_CUSTOM);
				table.Columns.Add(COLUMN_COLUMNTYPEID);
				table.Columns.Add(COLUMN_BRANDID);
				table.Columns.Add(COLUMN_OWNER);

				foreach (var entity in selectedRecords)
				{
					table.Rows.Add(new object[]
						{
							entity.ContentID,
							entity.Content,
							entity.Description,
							entity.ForeColor,
							entity.BackColor,
							entity.TextEffect,
							entity.Custom,
							entity.ColumnTypeID,
							entity.BrandID,
							entity.Owner,
						});
				}

				DataSet dataSet = new DataSet(DbConstants.DATABASE_NAME);
				dataSet.Tables.Add(table);
				return dataSet;
			}
		}
		#endregion

		#region Private Methods

		#region MapToContentEntity

		private static Expression<Func<Content, ContentEntity>> MapToContentEntity()
		{
			// Trailing spaces are trimmed from the text columns but not from Owner. For example,
			// "Apple  " is saved as given and read back as "Apple".
			Expression<Func<Content, ContentEntity>> map = p => new ContentEntity
			{
				ContentID = p.Id,
				Content = p.ContentString.TrimEnd(),
				Description = p.Description.TrimEnd(),
				ForeColor = p.ForeColor.TrimEnd(),
				BackColor = p.BackColor.TrimEnd(),
				TextEffect = p.TextEffect.TrimEnd(),
				Custom = p.IsCustom,
				ColumnTypeID = p.ColumnTypeId,
				BrandID = p.BrandId,
				Owner = p.Owner,
			};
			return map;
		}
		#endregion

		#region MapToContent
		/// <summary>
		/// The new row takes its Id from ContentID. The other columns come from the overload below.
		/// </summary>
		private static Content MapToContent(
			ContentEntity source)
		{
			Content target = new Content();
			target.Id = source.ContentID;
			MapToContent(source, target);
			return target;
		}

		/// <summary>
		/// The Id is not touched here, so Update never changes a key. Values are stored untrimmed.
		/// </summary>
		private static void MapToContent(ContentEntity source, Content target)
		{
			target.ContentString = source.Content;
			target.Description = source.Description;
			target.ForeColor = source.ForeColor;
			target.BackColor = source.BackColor;
			target.TextEffect = source.TextEffect;
			target.IsCustom = source.Custom;
			target.ColumnTypeId = source.ColumnTypeID;
			target.BrandId = source.BrandID;
			target.Owner = source.Owner;
		}
		#endregion

		#endregion

		#endregion

	}
}
