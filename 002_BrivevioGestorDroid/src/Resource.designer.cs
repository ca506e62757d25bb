#pragma warning disable 1591

namespace Brivevio.Gestor.Droid {
    
    
    /// <summary>
    /// Clase wrapper de soporte de acceso a los recursos.
    ///  Gestor de recursos, classe com die incorpora IDs dos recursos desta aplicação ao tempo de compilação.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
    public partial class Resource {
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        public partial class Styleable {
            
            private Styleable() {
            }
        }
        
        public partial class Xml {
            
            // aapt resource value: 0x7f130000
            public const int image_share_filepaths = 2131951616;
            
            // aapt resource value: 0x7f130001
            public const int xamarin_essentials_fileprovider_file_paths = 2131951617;
            
            static Xml() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml() {
            }
        }
    }
}
#pragma warning restore 1591
