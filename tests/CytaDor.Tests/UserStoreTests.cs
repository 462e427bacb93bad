using System.IO;
using CytaDor.Utilities;
using CytaDor.Utilities.Login;
using Xunit;

namespace CytaDor.Tests
{
    /// <summary>
    /// The user store the login reads (users.xml in the log database folder).
    /// </summary>
    public class UserStoreTests
    {
        [Fact]
        public void AddedUserIsFoundWithItsPasswordAndRefusedWithAnotherAfterRestart()
        {
            string folder = TestEnvironment.DataFolder;
            var store = new UserContext();
            store.Initiate();
            Assert.Equal(Path.Combine(folder, UserContext.UserFileName), store.FilePath);
            uint authority = (uint)(LogInHandler.Authorities.FactoryServices | LogInHandler.Authorities.Developer);
            Assert.True(store.AddUser("fitter", "s3cret", authority));
            Assert.False(store.AddUser("fitter", "other", authority));

            // A new store reads the file again, as the program does at its next start.
            var restarted = new UserContext();
            restarted.Initiate();
            UserInfo user = restarted.GetUser("fitter", "s3cret");
            Assert.NotNull(user);
            Assert.Equal(authority, user.Authority);
            Assert.Null(restarted.GetUser("fitter", "S3cret"));
            Assert.Null(restarted.GetUser("nobody", "s3cret"));
        }
    }
}
