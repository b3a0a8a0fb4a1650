namespace EFDataProvider.Tests
{
    using System.Linq;
    using Jalvovan.Print.Data;
    using Xunit;

    [Collection("Database")]
    public class DatabaseTests
    {
        private readonly SignedIn signedIn;

        public DatabaseTests(SignedIn signedIn)
        {
            this.signedIn = signedIn;
        }

        [Fact]
        public void CreateNewDatabaseMakesTheMissingDatabase()
        {
            Assert.False(signedIn.DatabaseExistedBefore);
            Assert.True(signedIn.DatabaseExistsAfter);
        }

        [Fact]
        public void BrandsAreSavedListedUpdatedAndDeleted()
        {
            var dao = new BrandDAO();
            dao.Save(new BrandEntity { BrandName = "Acme  ", Default = true });
            dao.Save(new BrandEntity { BrandName = "Globex" });
            var saved = dao.SelectAll().Where(b => b.BrandName == "Acme" || b.BrandName == "Globex").OrderBy(b => b.BrandID).ToList();
            Assert.Equal(new[] { "Acme", "Globex" }, saved.Select(b => b.BrandName));
            Assert.Equal(new[] { true, false }, saved.Select(b => b.Default));

            saved[1].BrandName = "Initech";
            dao.Update(saved[1]);
            dao.Delete(saved[0].BrandID);
            dao.Update(new BrandEntity { BrandID = -1, BrandName = "Nobody" });
            dao.Delete(-1);

            var left = dao.SelectAll().Where(b => b.BrandID == saved[0].BrandID || b.BrandID == saved[1].BrandID).ToList();
            Assert.Equal("Initech", Assert.Single(left).BrandName);
            Assert.DoesNotContain(dao.SelectAll(), b => b.BrandName == "Nobody");
        }
    }
}
