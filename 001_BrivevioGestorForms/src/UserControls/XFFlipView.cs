using Xamarin.Forms;

namespace Brivevio.Gestor.Forms.UserControls
{
    /// <summary>
    /// Shows FrontView, or BackView while IsFlipped is true.
    /// </summary>
    public class XFFlipView : ContentView
    {
        public static readonly BindableProperty FrontViewProperty = BindableProperty.Create(nameof(FrontView), typeof(View),
            typeof(XFFlipView), null, propertyChanged: (b, o, n) => ((XFFlipView)b).MostraLado());

        public static readonly BindableProperty BackViewProperty = BindableProperty.Create(nameof(BackView), typeof(View),
            typeof(XFFlipView), null, propertyChanged: (b, o, n) => ((XFFlipView)b).MostraLado());

        public static readonly BindableProperty IsFlippedProperty = BindableProperty.Create(nameof(IsFlipped), typeof(bool),
            typeof(XFFlipView), false, propertyChanged: (b, o, n) => ((XFFlipView)b).MostraLado());

        public View FrontView
        {
            get { return (View)GetValue(FrontViewProperty); }
            set { SetValue(FrontViewProperty, value); }
        }

        public View BackView
        {
            get { return (View)GetValue(BackViewProperty); }
            set { SetValue(BackViewProperty, value); }
        }

        public bool IsFlipped
        {
            get { return (bool)GetValue(IsFlippedProperty); }
            set { SetValue(IsFlippedProperty, value); }
        }

        void MostraLado()
        {
            Content = IsFlipped ? BackView : FrontView;
        }
    }
}
