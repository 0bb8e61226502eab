using Newtonsoft.Json.Linq;
using SunnyUI;

namespace DirectoryDownload
{
    partial class DataImoport
    {
    }
}
