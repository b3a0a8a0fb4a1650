/*
 * Reads, adds and deletes label sections through Entity Framework. Queries run on a
 * WelsaLorContextEx and project rows straight into LabelSectionEntity objects through the
 * expression from MapToLabelSectionEntity. Writes use a WelsaLorContext. Every context is disposed
 * before its method returns. GetDataSetByLabelId reuses SelectAllByLabelID and copies the results
 * into a DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Adapdev;
using Adapdev.Text;
using System.Linq;
using System.Linq.Expressions;
using EFDataProvider;

namespace Jalvovan.Print.Data
{
    public class LabelSectionDAO
    {
        public static readonly string DATABASE_NAME = "";
        public static readonly string TABLE_NAME = "LabelSection";
        public static readonly string TABLE_PRIMARYKEY = "LabelSectionID";

        public static readonly string COLUMN_LABELSECTIONID = "LabelSectionID";
        public static readonly string COLUMN_LABELSECTION = "LabelSection";
        public static readonly string COLUMN_WIDTH = "Width";
        public static readonly string COLUMN_LABELID = "LabelID";
        public static readonly string COLUMN_SECTIONEFFECTID = "SectionEffectID";

        public IList<LabelSectionEntity> SelectAllByLabelID(int labelID)
        {
            using (var db = new WelsaLorContextEx())
            {
                // No ordering is applied, so sections come back in whatever order the query
                // returns, unlike LabelDAO, which sorts them by Id.
                var query = db.LabelSections
                    .Where(o => o.LabelId == labelID)
                    .Select(MapToLabelSectionEntity());
                // ToList runs the query while the context is still open; returning the unexecuted
                // query would leave it to run against a disposed context.
                var result = query.ToList();
                return result;
            }
        }

        internal IEnumerable<LabelSectionEntity> SelectAllBySectionEffectID(int id)
        {
            using (var db = new WelsaLorContextEx())
            {
                var query = db.LabelSections
                    .Where(o => o.SectionEffectId == id)
                    .Select(MapToLabelSectionEntity());
                var result = query.ToList();
                return result;
            }
        }

        public void Save(LabelSectionEntity entity)
        {
            // The entity's LabelSectionID is copied to the Id of the new row.
            var labelSection = MapToLabelSection(entity);
            using (var db = new WelsaLorContext())
            {
                db.LabelSections.Add(labelSection);
                db.SaveChanges();

            }
        }

        public void Delete(LabelSectionEntity entity)
        {
            // Only LabelSectionID is read from the entity; its other values play no part.
            Delete(entity.LabelSectionID);
        }

        public void Delete(int id)
        {
            using (var db = new WelsaLorContext())
            {
                var labelSection = GetLabelSectionById(db, id);
                // An id with no matching row is ignored without error.
                if (labelSection != null)
                {
                    db.LabelSections.Remove(labelSection);
                    db.SaveChanges();
                }
            }
        }

        private LabelSection GetLabelSectionById(WelsaLorContext db, int id)
        {
            var query = db.LabelSections.Where(o => o.Id == id);
            var result = query.FirstOrDefault();
            return result;
        }

        public DataSet GetDataSetByLabelId(int id)
        {
            // This runs its own query and context, and the table is filled from the mapped
            // entities, not from database rows.
            var labelSections = SelectAllByLabelID(id);
            var dt = new DataTable(LabelSectionDAO.TABLE_NAME);
            // Columns added by name alone default to string, so the ids and width are stored as
            // text.
            dt.Columns.Add(LabelSectionDAO.COLUMN_LABELSECTIONID);
            dt.Columns.Add(LabelSectionDAO.COLUMN_LABELSECTION);
            dt.Columns.Add(LabelSectionDAO.COLUMN_WIDTH);
            dt.Columns.Add(LabelSectionDAO.COLUMN_LABELID);
            dt.Columns.Add(LabelSectionDAO.COLUMN_SECTIONEFFECTID);
            foreach (var labelSection in labelSections)
            {
                dt.Rows.Add(labelSection.LabelSectionID, labelSection.LabelSection, labelSection.Width, labelSection.LabelID, labelSection.SectionEffectID);
            }
            var ds = new DataSet(DbConstants.DATABASE_NAME) { Tables = { dt } };
            return ds;
        }

        /// <summary>
        /// Returning an expression rather than a delegate lets Select hand the mapping to the query
        /// provider, so it runs as part of the query, including the TrimEnd call on Section.
        /// </summary>
        public static Expression<Func<LabelSection, LabelSectionEntity>> MapToLabelSectionEntity()
        {
            return p => new LabelSectionEntity()
            {
                LabelSectionID = p.Id,
                LabelSection = p.Section.TrimEnd(),
                Width = p.Width,
                LabelID = p.LabelId,
                SectionEffectID = p.SectionEffectId
            };
        }
        private static LabelSection MapToLabelSection(LabelSectionEntity source)
        {
            var target = new LabelSection();
            target.Id = source.LabelSectionID;
            MapToLabelSection(source, target);
            return target;
        }

        /// <summary>
        /// Copies every column except Id, leaving the key to the caller of this overload.
        /// </summary>
        private static void MapToLabelSection(LabelSectionEntity source, LabelSection target)
        {
            target.Section = source.LabelSection;
            target.Width = source.Width;
            target.LabelId = source.LabelID;
            target.SectionEffectId = source.SectionEffectID;
        }
    }
}
