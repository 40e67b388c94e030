// The same classes under the names that other pages use.
namespace DrabeTra
{
    public class YX_sql : ChangeHope.YX_sql { }

    public class DrabeTra_CMS : ChangeHope.ChangeHope_CMS { }

    public class DrabeTra_fc : ChangeHope.ChangeHope_fc { }

    public class SolsaLio_DB : ChangeHope.ChangHope_DB { }
}

namespace CHP.Pages
{
    public class ArticleCMS : ChangeHope.ChangeHope_CMS { }
}
