using System;
using System.IO;
using RENBEDOR.Service.Logic;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The licence check stays in force: no licence file, or one that is not a licence, is refused.
    /// </summary>
    public class ClientLicenseTests
    {
        [Fact]
        public void MissingOrInvalidLicenceIsRefused()
        {
            // License.dll beside the program (here the test host) is missing
            Assert.Equal("证书文件不存在", ClientLicenseMain.GetInstance().CheckLicense());

            string dir = Path.Combine(Path.GetTempPath(), "licence-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "License.dll");
                foreach (string content in new[] { "", "not a licence" })
                {
                    File.WriteAllText(file, content);
                    string type;
                    DateTime date;
                    Assert.Equal("证书文件无效", ClientLicenseMain.GetInstance().CheckLicense(file, out type, out date));
                    Assert.Equal("", type);
                    Assert.True(date < DateTime.Now);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
