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
	/// This object represents the properties and methods of a Brand.
	/// </summary>
	public class BrandDAO
	{
		#region Constants
		public static readonly string COLUMN_BRANDID = "BrandID";
		public static readonly string COLUMN_BRANDNAME = "BrandName";
		public static readonly string COLUMN_CODE = "Code";
		public static readonly string COLUMN_DEFAULT = "Default";
		public static readonly string COLUMN_DESCRIPTION = "Description";
		public static readonly string TABLE_PRIMARYKEY = "BrandID";
		public static readonly string TABLE_NAME = "Brand";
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
		/// <returns>A collection of BrandEntity objects.</returns>
		public List<BrandEntity> SelectAll()
		{
			using (var db = new WelsaLorContextEx())
			{
				// The map is an expression, so the trimming runs inside the query rather than on
				// loaded objects.
				var selectedRecords = db.Brands.Select(MapToBrandEntity());
				// Materialize before the context is disposed; enumerating the query later would
				// fail.
				List<BrandEntity> brandList = selectedRecords.ToList();
				return brandList;
			}
		}
		#endregion

		#region Save
		/// <summary>
		/// This method is used to save a Entity model to the datastore. 
		/// </summary>
		/// <param name="entity">The Entity model to save.</param>
		public void Save(BrandEntity entity)
		{
			Brand dbEntity = MapToBrand(entity);
			using (var db = new WelsaLorContext())
			{
				db.Brands.Add(dbEntity);
				db.SaveChanges();
			}
		}
		#endregion

		#region Update
		/// <summary>
		/// This method is used to save an EntityModel model to the datastore. 
		/// </summary>
		/// <param name="source">The Entity model to save.</param>
		public void Update(BrandEntity source)
		{
			using (var db = new WelsaLorContext())
			{
				// Loads the tracked row so SaveChanges can detect which mapped fields changed.
				var target = GetBrandById(db, source.BrandID);
				// An unknown BrandID is ignored without error.
				if (target != null)
				{
					MapToBrand(source, target);
					db.SaveChanges();
				}
			}
		}

		#endregion

		#region Delete
		/// <summary>
		/// This method is used to delete a record from the datastore.
		/// </summary>
		/// <param name="brandID">The key of the record to delete.</param>
		public void Delete(int brandID)
		{
			using (var db = new WelsaLorContext())
			{
				var target = GetBrandById(db, brandID);
				// Deleting a missing key does nothing.
				if (target != null)
				{
					db.Brands.Remove(target);
					db.SaveChanges();
				}
			}
		}
		#endregion

		#region GetBrandById

		private Brand GetBrandById(WelsaLorContext db, int id)
		{
			// Returns null when no row has this id.
			var brand = (from p in db.Brands
							where p.Id == id
							select p).FirstOrDefault();
			return brand;
		}
		#endregion

		#region Private Methods

		#region MapToBrandEntity

		/// <summary>
		/// Reads trim trailing spaces from BrandName, while writes through MapToBrand store it
		/// unchanged.
		/// </summary>
		private static Expression<Func<Brand, BrandEntity>> MapToBrandEntity()
		{
			Expression<Func<Brand, BrandEntity>> map = p => new BrandEntity
			{
				BrandID = p.Id,
				BrandName = p.BrandName.TrimEnd(),
				Default = p.IsDefault,
			};
			return map;
		}
		#endregion

		#region MapToBrand

		private static Brand MapToBrand(
	        BrandEntity source)
		{
			Brand target = new Brand();
			// Only new rows take the key from the entity; the shared mapping leaves Id alone so
			// Update never changes a key.
			target.Id = source.BrandID;
			MapToBrand(source, target);
			return target;
		}

		private static void MapToBrand(BrandEntity source, Brand target)
	    {
	        target.BrandName = source.BrandName;
	        target.IsDefault = source.Default;
	    }
	    #endregion


		#endregion

		#endregion

	}
}
