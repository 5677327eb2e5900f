using System.Drawing;
using System.Globalization;
using System.Resources;

namespace AvertSleep.Properties;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal class Resources
{
    private static System.Resources.ResourceManager resourceMan;

    private static System.Globalization.CultureInfo resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Resources()
    {
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if ((resourceMan == null))
            {
                resourceMan = new System.Resources.ResourceManager("AvertSleep.Properties.Resources", typeof(Resources).Assembly);
            }
            return resourceMan;
        }
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
        get
        {
            return resourceCulture;
        }
        set
        {
            resourceCulture = value;
        }
    }

    internal static Icon __BB
    {
        get
        {
            object obj = ResourceManager.GetObject("__BB", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon __DD
    {
        get
        {
            object obj = ResourceManager.GetObject("__DD", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon __MM
    {
        get
        {
            object obj = ResourceManager.GetObject("__MM", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon __RR
    {
        get
        {
            object obj = ResourceManager.GetObject("__RR", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon __VV
    {
        get
        {
            object obj = ResourceManager.GetObject("__VV", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon __YY
    {
        get
        {
            object obj = ResourceManager.GetObject("__YY", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon _B_B
    {
        get
        {
            object obj = ResourceManager.GetObject("_B_B", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon _BB_
    {
        get
        {
            object obj = ResourceManager.GetObject("_BB_", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon _BBB
    {
        get
        {
            object obj = ResourceManager.GetObject("_BBB", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon _D_D
    {
        get
        {
            object obj = ResourceManager.GetObject("_D_D", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon _DD_
    {
        get
        {
            object obj = ResourceManager.GetObject("_DD_", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon _DDD
    {
        get
        {
            object obj = ResourceManager.GetObject("_DDD", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon _M_M
    {
        get
        {
            object obj = ResourceManager.GetObject("_M_M", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon _MM_
    {
        get
        {
            object obj = ResourceManager.GetObject("_MM_", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon _MMM
    {
        get
        {
            object obj = ResourceManager.GetObject("_MMM", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon _R_R
    {
        get
        {
            object obj = ResourceManager.GetObject("_R_R", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon _RR_
    {
        get
        {
            object obj = ResourceManager.GetObject("_RR_", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon _RRR
    {
        get
        {
            object obj = ResourceManager.GetObject("_RRR", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon _V_V
    {
        get
        {
            object obj = ResourceManager.GetObject("_V_V", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon _VV_
    {
        get
        {
            object obj = ResourceManager.GetObject("_VV_", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon _VVV
    {
        get
        {
            object obj = ResourceManager.GetObject("_VVV", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon _Y_Y
    {
        get
        {
            object obj = ResourceManager.GetObject("_Y_Y", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon _YY_
    {
        get
        {
            object obj = ResourceManager.GetObject("_YY_", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon _YYY
    {
        get
        {
            object obj = ResourceManager.GetObject("_YYY", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static string AvertSleepHelp
    {
        get
        {
            return ResourceManager.GetString("AvertSleepHelp", resourceCulture)!;
        }
    }

    internal static string AvertSleepHelpDev
    {
        get
        {
            return ResourceManager.GetString("AvertSleepHelpDev", resourceCulture)!;
        }
    }

    internal static Icon B__B
    {
        get
        {
            object obj = ResourceManager.GetObject("B__B", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon B_B_
    {
        get
        {
            object obj = ResourceManager.GetObject("B_B_", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon B_BB
    {
        get
        {
            object obj = ResourceManager.GetObject("B_BB", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon BB_B
    {
        get
        {
            object obj = ResourceManager.GetObject("BB_B", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon BBB_
    {
        get
        {
            object obj = ResourceManager.GetObject("BBB_", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon BBBB
    {
        get
        {
            object obj = ResourceManager.GetObject("BBBB", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon D__D
    {
        get
        {
            object obj = ResourceManager.GetObject("D__D", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon D_D_
    {
        get
        {
            object obj = ResourceManager.GetObject("D_D_", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon D_DD
    {
        get
        {
            object obj = ResourceManager.GetObject("D_DD", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon DD_D
    {
        get
        {
            object obj = ResourceManager.GetObject("DD_D", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon DDD_
    {
        get
        {
            object obj = ResourceManager.GetObject("DDD_", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon DDDD
    {
        get
        {
            object obj = ResourceManager.GetObject("DDDD", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon M__M
    {
        get
        {
            object obj = ResourceManager.GetObject("M__M", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon M_M_
    {
        get
        {
            object obj = ResourceManager.GetObject("M_M_", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon M_MM
    {
        get
        {
            object obj = ResourceManager.GetObject("M_MM", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon MM_M
    {
        get
        {
            object obj = ResourceManager.GetObject("MM_M", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon MMM_
    {
        get
        {
            object obj = ResourceManager.GetObject("MMM_", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon MMMM
    {
        get
        {
            object obj = ResourceManager.GetObject("MMMM", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon R__R
    {
        get
        {
            object obj = ResourceManager.GetObject("R__R", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon R_R_
    {
        get
        {
            object obj = ResourceManager.GetObject("R_R_", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon R_RR
    {
        get
        {
            object obj = ResourceManager.GetObject("R_RR", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon RR_R
    {
        get
        {
            object obj = ResourceManager.GetObject("RR_R", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon RRR_
    {
        get
        {
            object obj = ResourceManager.GetObject("RRR_", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon RRRR
    {
        get
        {
            object obj = ResourceManager.GetObject("RRRR", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon V__V
    {
        get
        {
            object obj = ResourceManager.GetObject("V__V", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon V_V_
    {
        get
        {
            object obj = ResourceManager.GetObject("V_V_", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon V_VV
    {
        get
        {
            object obj = ResourceManager.GetObject("V_VV", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon VV_V
    {
        get
        {
            object obj = ResourceManager.GetObject("VV_V", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon VVV_
    {
        get
        {
            object obj = ResourceManager.GetObject("VVV_", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon VVVV
    {
        get
        {
            object obj = ResourceManager.GetObject("VVVV", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon Y__Y
    {
        get
        {
            object obj = ResourceManager.GetObject("Y__Y", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon Y_Y_
    {
        get
        {
            object obj = ResourceManager.GetObject("Y_Y_", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon Y_YY
    {
        get
        {
            object obj = ResourceManager.GetObject("Y_YY", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon YY_Y
    {
        get
        {
            object obj = ResourceManager.GetObject("YY_Y", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon YYY_
    {
        get
        {
            object obj = ResourceManager.GetObject("YYY_", resourceCulture);
            return ((Icon)obj)!;
        }
    }

    internal static Icon YYYY
    {
        get
        {
            object obj = ResourceManager.GetObject("YYYY", resourceCulture);
            return ((Icon)obj)!;
        }
    }
}
