// Stand-in for ADOX, the COM type library of Microsoft's Jet engine, which no registry serves and
// these machines can't run. Catalog.Create only makes the (empty) database file that the
// connection string's Data Source names, so that the code around it runs; no Jet database is
// built, and nothing here can open one (Mono has no OleDb).
using System;
using System.IO;

namespace ADOX
{
    public interface Catalog
    {
        object Create(string ConnectString);
    }

    public class CatalogClass : Catalog
    {
        public object Create(string ConnectString)
        {
            foreach (string part in ConnectString.Split(';'))
            {
                string[] pair = part.Split(new[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    File.WriteAllBytes(pair[1].Trim(), new byte[0]);
                    return pair[1].Trim();
                }
            }
            throw new ArgumentException("no Data Source in the connection string");
        }
    }
}
