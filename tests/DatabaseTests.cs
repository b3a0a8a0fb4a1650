/*
 * Exercises each data access class against the live database by saving rows, reading them back,
 * updating and deleting them. Every class in the "Database" collection shares one SignedIn
 * fixture, which signs in once and creates the database before any test runs. The database is
 * shared across tests, so each test picks out its own rows by name or ID rather than relying on
 * totals.
 */
namespace EFDataProvider.Tests
{
    using System.Data;
    using System.Linq;
    using Jalvovan.Print.Data;
    using Xunit;

    /// <summary>
    /// xUnit gives every class in this collection the same fixture instance and does not run these
    /// classes in parallel with one another.
    /// </summary>
    [Collection("Database")]
    public class DatabaseTests
    {
        private readonly SignedIn signedIn;

        /// <summary>
        /// xUnit supplies the collection's single SignedIn instance here.
        /// </summary>
        public DatabaseTests(SignedIn signedIn)
        {
            this.signedIn = signedIn;
        }

        [Fact]
        public void CreateNewDatabaseMakesTheMissingDatabase()
        {
            // The fixture checked for the database before creating it, so this only holds when the
            // run starts without the database.
            Assert.False(signedIn.DatabaseExistedBefore);
            Assert.True(signedIn.DatabaseExistsAfter);
        }

        [Fact]
        public void BrandsAreSavedListedUpdatedAndDeleted()
        {
            var dao = new BrandDAO();
            // The trailing spaces are deliberate: the assertion below expects "Acme" on read-back,
            // so stored names are expected to come back trimmed.
            dao.Save(new BrandEntity { BrandName = "Acme  ", Default = true });
            dao.Save(new BrandEntity { BrandName = "Globex" });
            // Rows are filtered by name because other tests add their own brands, and sorted by ID
            // so saved[0] is the first save, assuming IDs rise in save order.
            var saved = dao.SelectAll().Where(b => b.BrandName == "Acme" || b.BrandName == "Globex").OrderBy(b => b.BrandID).ToList();
            Assert.Equal(new[] { "Acme", "Globex" }, saved.Select(b => b.BrandName));
            Assert.Equal(new[] { true, false }, saved.Select(b => b.Default));

            saved[1].BrandName = "Initech";
            dao.Update(saved[1]);
            dao.Delete(saved[0].BrandID);
            // No saved row has ID -1, so this update and delete must not fail; the final assertion
            // checks that the update added no row either.
            dao.Update(new BrandEntity { BrandID = -1, BrandName = "Nobody" });
            dao.Delete(-1);

            var left = dao.SelectAll().Where(b => b.BrandID == saved[0].BrandID || b.BrandID == saved[1].BrandID).ToList();
            Assert.Equal("Initech", Assert.Single(left).BrandName);
            // ToString is expected to list properties as Name=Value pairs.
            Assert.Contains("BrandName=Initech", left[0].ToString());
            Assert.DoesNotContain(dao.SelectAll(), b => b.BrandName == "Nobody");
        }

        [Fact]
        public void ColumnTypesAreSavedFoundUpdatedAndDeleted()
        {
            var dao = new ColumnTypeDAO();
            // As with brands, the assertion on ContentEffect expects the trailing spaces to be
            // gone after saving.
            dao.Save(new ColumnTypeEntity { ColumnType = "Narrow  ", MinContentWidth = 1, MaxContentWidth = 10, ContentEffect = "Bold  " });
            dao.Save(new ColumnTypeEntity { ColumnType = "Wide", MinContentWidth = 20, MaxContentWidth = 80, ContentEffect = "Regular" });
            var saved = dao.SelectAll().Where(c => c.ColumnType == "Narrow" || c.ColumnType == "Wide").OrderBy(c => c.ColumnTypeID).ToList();
            Assert.Equal(new[] { "Bold", "Regular" }, saved.Select(c => c.ContentEffect));

            var wide = dao.SelectById(saved[1].ColumnTypeID);
            Assert.Equal(new object[] { "Wide", 20, 80 }, new object[] { wide.ColumnType, wide.MinContentWidth, wide.MaxContentWidth });
            wide.MaxContentWidth = 90;
            dao.Update(wide);
            dao.Delete(saved[0].ColumnTypeID);

            Assert.Equal(90, dao.SelectById(wide.ColumnTypeID).MaxContentWidth);
            // Looking up a deleted ID is expected to give null rather than throw.
            Assert.Null(dao.SelectById(saved[0].ColumnTypeID));
        }

        [Fact]
        public void ContentsAreSelectedByOwnerTypeAndBrandUpdatedAndDeleted()
        {
            new BrandDAO().Save(new BrandEntity { BrandName = "Content brand" });
            // Each ID is found by its name after saving, because the test keeps no other handle on
            // the new rows.
            int brand = new BrandDAO().SelectAll().Single(b => b.BrandName == "Content brand").BrandID;
            var types = new ColumnTypeDAO();
            types.Save(new ColumnTypeEntity { ColumnType = "Content name" });
            types.Save(new ColumnTypeEntity { ColumnType = "Content price" });
            int name = types.SelectAll().Single(c => c.ColumnType == "Content name").ColumnTypeID;
            int price = types.SelectAll().Single(c => c.ColumnType == "Content price").ColumnTypeID;
            var dao = new ContentDAO();
            dao.Save(new ContentEntity { Owner = "ann", ColumnTypeID = name, BrandID = brand, Content = "Apple  ", Custom = true });
            dao.Save(new ContentEntity { Owner = "ann", ColumnTypeID = price, BrandID = brand, Content = "1.00" });
            dao.Save(new ContentEntity { Owner = "bob", ColumnTypeID = name, BrandID = brand, Content = "Pear" });

            // Only the first saved row is both custom and under this owner and type; the other
            // "name" row belongs to a different owner.
            var apple = Assert.Single(dao.SelectCustomByOwnerAndType(name, "ann"));
            Assert.Equal("Apple", apple.Content);
            Assert.True(dao.SelectById(apple.ContentID).Custom);
            Assert.Equal(new[] { "Apple", "Pear" }, dao.SelectAllByColumnTypeID(name).Select(c => c.Content).OrderBy(c => c));
            // Three content rows were saved under this brand, whatever their owner or column type.
            Assert.Equal(3, dao.SelectAllByBrandID(brand).Count);

            var pear = dao.SelectAll().Single(c => c.Content == "Pear" && c.BrandID == brand);
            pear.Content = "Plum";
            dao.Update(pear);
            Assert.Equal("Plum", dao.SelectById(pear.ContentID).Content);

            var table = dao.SelectAllDataSet().Tables["Content"];
            // The data set table must keep exactly these columns in this order.
            Assert.Equal(new[] { "ContentID", "Content", "Description", "ForeColor", "BackColor", "TextEffect", "Custom", "ColumnTypeID", "BrandID", "Owner" },
                table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(dao.SelectAll().Count, table.Rows.Count);

            dao.Delete(pear.ContentID);
            Assert.Null(dao.SelectById(pear.ContentID));
        }

        [Fact]
        public void LabelsCarryTheirSectionsInOrder()
        {
            var effects = new SectionEffectDAO().SelectAll();
            var labels = new LabelDAO();
            var sections = new LabelSectionDAO();
            labels.Save(new LabelEntity { LabelName = "Shelf", HorizantalPadding = 2, VerticalPadding = 3, Height = 40 });
            var label = labels.SelectAll().Single(l => l.LabelName == "Shelf");
            // effects[1] and effects[0] are used in SelectAll order, which the last test expects
            // to be Bold then Regular.
            sections.Save(new LabelSectionEntity { LabelID = label.LabelID, LabelSection = "Name  ", Width = 30, SectionEffectID = effects[1].SectionEffectIdID });
            sections.Save(new LabelSectionEntity { LabelID = label.LabelID, LabelSection = "Price", Width = 10, SectionEffectID = effects[0].SectionEffectIdID });

            label = labels.SelectById(label.LabelID);
            // Sections are expected in save order, through both SelectById and SelectAll.
            Assert.Equal(new[] { "Name", "Price" }, label.LabelSectionByLabelID.Select(s => s.LabelSection));
            Assert.Equal(new[] { "Name", "Price" }, labels.SelectAll().Single(l => l.LabelID == label.LabelID).LabelSectionByLabelID.Select(s => s.LabelSection));
            label.Height = 50;
            labels.Update(label);
            // The data set row holds Height as the string "50", not an integer.
            Assert.Equal("50", labels.SelectDatasetById(label.LabelID).Tables["Label"].Rows[0]["Height"]);
            Assert.Equal(2, sections.GetDataSetByLabelId(label.LabelID).Tables["LabelSection"].Rows.Count);

            // Sections are removed first, each by entity, and the label is then deleted by its ID.
            foreach (var section in sections.SelectAllByLabelID(label.LabelID))
            {
                sections.Delete(section);
            }
            Assert.Empty(sections.SelectAllByLabelID(label.LabelID));
            labels.Delete(label.LabelID);
            Assert.Null(labels.SelectById(label.LabelID));
        }

        [Fact]
        public void SectionEffectsAreTheFontStyles()
        {
            // Ordered by ID, the section effects must match these five font style names.
            Assert.Equal(new[] { "Regular", "Bold", "Italic", "Underline", "Strikeout" },
                new SectionEffectDAO().SelectAll().OrderBy(e => e.SectionEffectIdID).Select(e => e.SectionEffect));
        }
    }
}
