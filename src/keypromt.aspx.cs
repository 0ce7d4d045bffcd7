using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OfficeOpenXml; 
using OfficeOpenXml.Style; 
using MyCustomNameSpace;
using System.Data.SqlClient;

namespace ASP
{    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class testmonitor_keypromt_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ASP.NET", "4.0.30319.42000")]
        public testmonitor_keypromt_aspx()
        {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/testmonitor/keypromt.aspx";
            if ((ASP.testmonitor_keypromt_aspx.@__initialized == false))
            {
                ASP.testmonitor_keypromt_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/testmonitor/keypromt.aspx";
                ASP.testmonitor_keypromt_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.testmonitor_keypromt_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ASP.NET", "4.0.30319.42000")]
        private void @__BuildControlTree(ASP.testmonitor_keypromt_aspx @__ctrl)
        {
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            @__w.Write("<!DOCTYPE html><html><head>");

            @__w.Write(Jaldelor.JaldeloriTest.PageHeaders());

            @__w.Write("</head><body style=\"padding-left:20px; background-color:Navy;\">");

 if (Jaldelor.JaldeloriTest.cfg_hasLicence != "1"){Response.Write(Jaldelor.JaldeloriTest.licence());Response.Write("</body></html>");Response.End();}

            this.WriteUTF8ResourceString(@__w, 0, 1216, false);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ASP.NET", "4.0.30319.42000")]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(ASP.testmonitor_keypromt_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.testmonitor_keypromt_aspx.@__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ASP.NET", "4.0.30319.42000")]
        public override int GetTypeHashCode()
        {
            return -1252864441;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ASP.NET", "4.0.30319.42000")]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}


namespace __ASP
{    
    using System.Web.Security;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.EnterpriseServices;
    using System.Configuration.Assemblies;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Security.Principal;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Compilation;
    using System.Runtime.CompilerServices;
    using System.CodeDom.Compiler;
    using System.Web.Hosting;
    using System.Web.DataAccess;
    using System.Web.UI.WebControls;
    using System.Web.UI;    
    using System.ComponentModel;
    
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    [CompilerGeneratedAttribute()]
    [GeneratedCodeAttribute("ASP.NET", "4.0.30319.43904")]
    internal class FastObjectFactory_app_web_dvxtdjos
    {
        private FastObjectFactory_app_web_dvxtdjos()
        {
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [DebuggerHidden()]
        [CompilerGeneratedAttribute()]
        [GeneratedCodeAttribute("ASP.NET", "4.0.30319.43904")]
        private static object Create_ASP_testmonitor_keypromt_aspx()
        {
            return new ASP.testmonitor_keypromt_aspx();
        }
    }
}
