/*
 * Routing effect that resolves to the platform effect registered as "Effect.AutoSize".
 */
using Xamarin.Forms;

namespace Brivevio.Gestor.Forms.Effects
{
    public class AutoSizeLabel : RoutingEffect
    {
        public AutoSizeLabel() : base("Effect.AutoSize")
        {
        }
    }

}
