/*
 * Loads, saves, updates and deletes labels through Entity Framework, mapping them to and from
 * LabelEntity objects. Reads open a WelsaLorContextEx and writes open a WelsaLorContext, each
 * disposed when the method returns, so tracked entities never outlive a call. Reads eager-load
 * each label's sections and convert them with the section mapper below, while writes touch only
 * the label's own columns. SelectDatasetById returns the same label data as a one-table DataSet
 * for callers that work with rows.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Adapdev;
using Adapdev.Text;
using System.Linq.Expressions;
using System.Linq;
using EFDataProvider;

namespace Jalvovan.Print.Data
{
    public class LabelDAO
    {
        public static readonly string DATABASE_NAME = "";
        public static readonly string TABLE_NAME = "Label";
        public static readonly string TABLE_PRIMARYKEY = "LabelID";

        public static readonly string COLUMN_LABELID = "LabelID";
        public static readonly string COLUMN_LABELNAME = "LabelName";
        public static readonly string COLUMN_HORIZANTALPADDING = "HorizantalPadding";
        public static readonly string COLUMN_VERTICALPADDING = "VerticalPadding";
        public static readonly string COLUMN_HEIGHT = "Height";

        public LabelEntity SelectById(int labelID)
        {
            using (var db = new WelsaLorContextEx())
            {
                // Include loads the sections in the same query that loads the label, so mapping
                // does not depend on any later loading.
                Label label = db.Labels
                    .Include("LabelSections")
                    .Where(p => p.Id == labelID).FirstOrDefault();
                // An unknown id gives a null label, which MapToLabelEntity turns into a null
                // result.
                var result = MapToLabelEntity(label);
                return result;
            }
        }

        public List<LabelEntity> SelectAll()
        {
            using (var db = new WelsaLorContextEx())
            {
                var query = db.Labels.Include("LabelSections").ToList();
                // ToList has already run the query, so this Select maps the loaded labels in
                // memory.
                var result = query.Select(p =>
                {
                    return MapToLabelEntity(p);
                }).ToList();
                return result;
            }
        }

        public void Save(LabelEntity entity)
        {
            // The entity's LabelID is copied to the new Label's Id and its section list is not
            // mapped, so only the label row is added.
            var label = MapToLabel(entity);
            using (var db = new WelsaLorContext())
            {
                db.Labels.Add(label);
                db.SaveChanges();
            }
        }

        public void Update(LabelEntity source)
        {
            using (var db = new WelsaLorContext())
            {
                var label = GetLabelById(db, source.LabelID);
                if (label != null)
                {
                    // Only name, paddings and height are copied onto the tracked label; an unknown
                    // id makes Update do nothing and report nothing.
                    MapToLabel(source, label);
                    db.SaveChanges();
                }
            }
        }

        public void Delete(int labelID)
        {
            using (var db = new WelsaLorContext())
            {
                var label = GetLabelById(db, labelID);
                // As in Update, a missing label is skipped silently.
                if (label != null)
                {
                    db.Labels.Remove(label);
                    db.SaveChanges();
                }
            }
        }

        private Label GetLabelById(WelsaLorContext db, int id)
        {
            var query = db.Labels.Where(o => o.Id == id);
            var result = query.FirstOrDefault();
            return result;
        }

        public DataSet SelectDatasetById(int labelID)
        {
            using (var db = new WelsaLorContextEx())
            {
                var query = db.Labels.Where(o => o.Id == labelID).ToList();
                var dt = new DataTable(LabelDAO.TABLE_NAME);
                // Columns added by name alone default to the string type, so the ids and sizes are
                // stored as text.
                dt.Columns.Add(LabelDAO.COLUMN_LABELID);
                dt.Columns.Add(LabelDAO.COLUMN_LABELNAME);
                dt.Columns.Add(LabelDAO.COLUMN_HORIZANTALPADDING);
                dt.Columns.Add(LabelDAO.COLUMN_VERTICALPADDING);
                dt.Columns.Add(LabelDAO.COLUMN_HEIGHT);
                foreach (var label in query)
                {
                    dt.Rows.Add(label.Id, label.LabelName, label.HorizontalPadding, label.VerticalPadding, label.Height);
                }
                // The DataSet is named with DbConstants.DATABASE_NAME and holds one table named
                // Label with the rows whose Id equals labelID.
                var ds = new DataSet(DbConstants.DATABASE_NAME) { Tables = { dt } };
                return ds;
            }
        }

        private static LabelEntity MapToLabelEntity(Label source)
        {
            if(source == null)
            {
                return null;
            }
            // Sections are ordered by Id, so sections with ids 7, 3 and 5 appear as 3, 5, 7 in
            // LabelSectionByLabelID.
            return new LabelEntity()
            {
                LabelID = source.Id,
                LabelName = source.LabelName,
                HorizantalPadding = source.HorizontalPadding,
                VerticalPadding = source.VerticalPadding,
                Height = source.Height,
                LabelSectionByLabelID = source.LabelSections.OrderBy(s => s.Id).Select(s => MapToLabelSectionEntity(s)).ToList()
            };
        }

        private static Label MapToLabel(LabelEntity source)
        {
            var target = new Label();
            // Copying Id into the new entity passes the caller's LabelID through to the insert.
            target.Id = source.LabelID;
            MapToLabel(source, target);
            return target;
        }

        private static void MapToLabel(LabelEntity source, Label target)
        {
            target.LabelName = source.LabelName;
            target.HorizontalPadding = source.HorizantalPadding;
            target.VerticalPadding = source.VerticalPadding;
            target.Height = source.Height;
        }

        private static LabelSectionEntity MapToLabelSectionEntity(LabelSection source)
        {
            if (source == null)
            {
                return null;
            }
            // Section has trailing spaces removed with TrimEnd, the same as in the projection in
            // LabelSectionDAO.
            return new LabelSectionEntity()
            {
                LabelSectionID = source.Id,
                LabelSection = source.Section.TrimEnd(),
                Width = source.Width,
                LabelID = source.LabelId,
                SectionEffectID = source.SectionEffectId
            };
        }
    }
}
