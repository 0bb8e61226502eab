// Stand-in for the insurance-platform services that DordaVik's BasicData screen calls besides the catalogue ones:
// 09010103 records the centre upload state (2 withdrawn, 3 uploaded) of mappings; an interface record may name the
// interface whose catalogue serves as its regional catalogue (InsuCurrencyCataLogue).
using System.Text.Json.Nodes;

static partial class Iris
{
    static void InitBasicData()
    {
        Exec("ALTER TABLE interface ADD COLUMN InsuCurrencyCataLogue TEXT DEFAULT ''");
        Codes.Add("09010103", r => Each(r, p =>
        {
            foreach (var id in Str(p["ID"]).Split(','))
                Exec("UPDATE dir_map SET State = $s WHERE ID = $id AND HospitalDr = $h AND InterfaceDr = $i", ("$s", Val(p["state"])), ("$id", id),
                    ("$h", Val(p["HospitalDr"])), ("$i", Val(p["InterfaceDr"])));
        }));
    }
}
