/*
 * Login payload whose plataforma value is computed on each read from the running platform name in
 * lower case, such as "android" or "ios".
 */
using Xamarin.Forms;

namespace Brivevio.Gestor.Forms.Entidades
{
    public class LoginModel
    {
        public string senha { get; set; }
        public string pass { get; set; }
        public string usuario { get; set; }
        public string action { get; set; }
        public string plataforma { get => Device.RuntimePlatform.ToLower(); }
        public string token { get; set; }
        public string foto { get; set; }
    }
}
