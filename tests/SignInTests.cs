/*
 * Checks what the shared sign-in recorded: cancelling the first dialog threw a fixed message, and
 * the answered login's user and password reached the connection string and the static user fields.
 */
namespace EFDataProvider.Tests
{
    using System.Data.SqlClient;
    using Jalvovan.Print.Data;
    using Xunit;

    [Collection("Database")]
    public class SignInTests
    {
        private readonly SignedIn signedIn;

        public SignInTests(SignedIn signedIn)
        {
            this.signedIn = signedIn;
        }

        [Fact]
        public void CancelThrowsAndOkBuildsTheConnectionStringOfTheTypedLogin()
        {
            Assert.Equal("Cannot login. No username or password.", signedIn.CancelError.Message);

            // The entity connection string wraps a SqlClient string, so it is unpacked in two
            // steps.
            var entity = new System.Data.EntityClient.EntityConnectionStringBuilder(signedIn.ConnectionString);
            var sql = new SqlConnectionStringBuilder(entity.ProviderConnectionString);
            Assert.Equal(SignedIn.User, sql.UserID);
            Assert.Equal(SignedIn.Password, sql.Password);
            Assert.Equal("WelsaLorAUS", sql.InitialCatalog);
            Assert.Equal(SignedIn.User, DbConstants.Username);
            Assert.Equal(SignedIn.User, WelsaLorContext.usernameForInputTagging);
            // The same reference shows that a later GetLogin call returns the first login without
            // asking again.
            Assert.Same(signedIn.ConnectionString, WelsaLorContext.GetLogin());
        }
    }
}
