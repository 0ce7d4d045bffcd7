namespace ASP
{
    /// <summary>
    /// The site's application class, registered for /global.asax in bin/App_global.asax.compiled.
    /// </summary>
    public class global_asax : System.Web.HttpApplication
    {
    }
}
