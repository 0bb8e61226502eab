using System.IO;
using DirectoryDownload;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Enterprise.Tests
{
    public class DirectoryDownloadTests
    {
        [Fact]
        public void InitReadsTheShippedIniAndTheInterfaceRecord()
        {
            GlobalVariables.currentDirectory = Path.GetDirectoryName(typeof(GlobalVariables).Assembly.Location);

            GlobalVariables.Init("{HospitalNO:'55', HospitalName:'H', HospitalDr:50, CenterURL:'', operatoType:'', operatorNO:'0', operatorName:'管理员', hospitalMedInsuAreaCode:'', InterfaceNO:'C', ID:1}");

            Assert.Equal("http://127.0.0.1:18080", GlobalVariables.hisIrisServiceIP);
            Assert.Equal("his", GlobalVariables.irisServiceURL);
            Assert.Equal("http://127.0.0.1:18080", GlobalVariables.insuIrisServiceIP);
            Assert.Equal("insu", GlobalVariables.insuIrisServiceURL);
            Assert.Equal("local", GlobalVariables.insuIrisServiceAuthorization);
            Assert.Equal("DordaVik.dll", GlobalVariables.businessDllName);
            Assert.Equal("DordaVik", GlobalVariables.businessDllNameSpace);
            Assert.Equal(50, GlobalVariables.hospitalDr);
            Assert.Equal("C", GlobalVariables.InterfaceID);
            Assert.Equal(1, GlobalVariables.interfaceDr);
        }
    }
}
