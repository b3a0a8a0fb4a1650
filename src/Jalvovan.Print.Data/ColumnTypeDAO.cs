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
	/// This object represents the properties and methods of a ColumnType.
	/// </summary>
	public class ColumnTypeDAO
	{
		#region Constants
		public static readonly string COLUMN_COLUMNTYPE = "ColumnType";
		public static readonly string COLUMN_COLUMNTYPEID = "ColumnTypeID";
		public static readonly string COLUMN_CONTENTEFFECT = "ContentEffect";
		public static readonly string COLUMN_MAXCOLUMNWIDTH = "MaxColumnWidth";
		public static readonly string COLUMN_MAXCONTENTWIDTH = "MaxContentWidth";
		public static readonly string COLUMN_MINCOLUMNWIDTH = "MinColumnWidth";
		public static readonly string COLUMN_MINCONTENTWIDTH = "MinContentWidth";
		public static readonly string TABLE_PRIMARYKEY = "ColumnTypeID";
		public static readonly string TABLE_NAME = "ColumnType";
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
		/// <returns>A collection of ColumnTypeEntity objects.</returns>
		public List<ColumnTypeEntity> SelectAll()
		{
			using (var db = new WelsaLorContextEx())
			{
				// The expression map lets the provider translate the TrimEnd calls into the query.
				var selectedRecords = db.ColumnTypes.Select(MapToColumnTypeEntity());
				// Materialized inside the using block, before the context is disposed.
				List<ColumnTypeEntity> columnTypeList = selectedRecords.ToList();
				return columnTypeList;
			}
		}
		#endregion

		#region SelectById
		/// <summary>
		/// This method is used to return an item based upon its primary key.
		/// </summary>
		/// <param name="columnTypeID"></param>
		/// <returns>A ColumnTypeEntity object.</returns>
		public ColumnTypeEntity SelectById(int columnTypeID)
		{
			using (var db = new WelsaLorContextEx())
			{
				// Filter on the entity key before projecting; FirstOrDefault yields null when no
				// row matches.
				var selectedRecords = db.ColumnTypes
									  .Where(o => o.Id == columnTypeID)
									  .Select(MapToColumnTypeEntity());
				ColumnTypeEntity columnType = selectedRecords.FirstOrDefault();
				return columnType;
			}
		}
		#endregion

		#region Save
		/// <summary>
		/// This method is used to save a Entity model to the datastore. 
		/// </summary>
		/// <param name="entity">The Entity model to save.</param>
		public void Save(ColumnTypeEntity entity)
		{
			ColumnType dbEntity = MapToColumnType(entity);
			using (var db = new WelsaLorContext())
			{
				db.ColumnTypes.Add(dbEntity);
				db.SaveChanges();
			}
		}
		#endregion

		#region Update
		/// <summary>
		/// This method is used to save an EntityModel model to the datastore. 
		/// </summary>
		/// <param name="source">The Entity model to save.</param>
		public void Update(ColumnTypeEntity source)
		{
			using (var db = new WelsaLorContext())
			{
				// Loads the tracked row so SaveChanges can detect which mapped fields changed.
				var target = GetColumnTypeById(db, source.ColumnTypeID);
				// An unknown ColumnTypeID is ignored without error.
				if (target != null)
				{
					MapToColumnType(source, target);
					db.SaveChanges();
				}
			}
		}

		#endregion

		#region Delete
		/// <summary>
		/// This method is used to delete a record from the datastore.
		/// </summary>
		/// <param name="columnTypeID">The key of the record to delete.</param>
		public void Delete(int columnTypeID)
		{
			using (var db = new WelsaLorContext())
			{
				var target = GetColumnTypeById(db, columnTypeID);
				// Deleting a missing key does nothing.
				if (target != null)
				{
					db.ColumnTypes.Remove(target);
					db.SaveChanges();
				}
			}
		}
		#endregion

		#region GetColumnTypeById

		private ColumnType GetColumnTypeById(WelsaLorContext db, int id)
		{
			// Returns null when no row has this id.
			var columnType = (from o in db.ColumnTypes
							  where o.Id == id
							  select o).FirstOrDefault();
			return columnType;
		}
		#endregion

		#region Private Methods

		#region MapToColumnTypeEntity

		/// <summary>
		/// Description and ContentEffect come back with trailing spaces trimmed; the width values
		/// pass through unchanged.
		/// </summary>
		private static Expression<Func<ColumnType, ColumnTypeEntity>> MapToColumnTypeEntity()
		{
			Expression<Func<ColumnType, ColumnTypeEntity>> map = p => new ColumnTypeEntity
			{
				ColumnTypeID = p.Id,
				ColumnType = p.Description.TrimEnd(),
				MinContentWidth = p.MinContentWidth,
				MaxContentWidth = p.MaxContentWidth,
				ContentEffect = p.ContentEffect.TrimEnd(),
			};
			return map;
		}
		#endregion

		#region MapToColumnType

		private static ColumnType MapToColumnType(
	        ColumnTypeEntity source)
		{
			ColumnType target = new ColumnType();
			// Only new rows take the key from the entity; the shared mapping leaves Id alone so
			// Update never changes a key.
			target.Id = source.ColumnTypeID;
			MapToColumnType(source, target);
			return target;
		}

		private static void MapToColumnType(ColumnTypeEntity source, ColumnType target)
	    {
	        // The entity's ColumnType text is stored untrimmed as the row's Description; no bounds
	        // are checked between the min and max widths.
	        target.Description = source.ColumnType;
	        target.MinContentWidth = source.MinContentWidth;
	        target.MaxContentWidth = source.MaxContentWidth;
	        target.ContentEffect = source.ContentEffect;
	    }
	    #endregion


		#endregion

		#endregion

	}
}
