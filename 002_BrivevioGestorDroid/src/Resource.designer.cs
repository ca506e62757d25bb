#pragma warning disable 1591

namespace Brivevio.Gestor.Droid {
    
    
    /// <summary>
    /// Clase wrapper de soporte de acceso a los recursos.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
    public partial class Resource {
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
}
#pragma warning restore 1591
