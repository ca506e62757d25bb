/*
 * A Button with an integer Tag bindable property, default 0 and one-way binding mode, so it can be
 * set through bindings.
 */
using Xamarin.Forms;

namespace Brivevio.Gestor.Forms
{
    public class myButton : Button
    {
        public static readonly BindableProperty TagProperty =
            BindableProperty.Create("Tag", typeof(int), typeof(myButton), 0, defaultBindingMode: BindingMode.OneWay, propertyChanging: null);

        public int Tag
        {
            get { return (int)GetValue(TagProperty); }
            set { SetValue(TagProperty, value); }
        }
    }
}
