// Stand-in for Android's window and view classes: a window with its flags and bar colours, and a
// tree of views with their tags, backgrounds and layout parameters.
namespace Android.Views
{
    using Android.Content;
    using Android.Graphics;
    using Android.Widget;

    [Flags]
    public enum WindowManagerFlags
    {
        TranslucentStatus = 0x04000000,
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000)
    }

    [Flags]
    public enum SystemUiFlags
    {
        LayoutStable = 0x100,
        LayoutFullscreen = 0x400
    }

    public enum StatusBarVisibility
    {
        Visible = 0
    }

    public enum ViewStates
    {
        Visible = 0,
        Gone = 8
    }

    [Flags]
    public enum GravityFlags
    {
        Bottom = 0x50
    }

    public class Window
    {
        public Window(Context context)
        {
            Context = context;
            // A phone window: the decor view holding the content frame.
            var content = new FrameLayout(context) { Id = Android.Resource.Id.Content };
            DecorView = new FrameLayout(context);
            ((ViewGroup)DecorView).AddView(content);
        }

        public Context Context { get; }
        public View DecorView { get; }
        public WindowManagerFlags Flags { get; private set; }
        public Color StatusBarColor { get; private set; }
        public Color NavigationBarColor { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;

        public void SetStatusBarColor(Color color) => StatusBarColor = color;

        public void SetNavigationBarColor(Color color) => NavigationBarColor = color;

        public View? FindViewById(int id) => DecorView.FindViewById(id);
    }

    public class View
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public int Id { get; set; }
        public object? Tag { get; set; }
        public ViewStates Visibility { get; set; }
        public StatusBarVisibility SystemUiVisibility { get; set; }
        public ViewGroup.LayoutParams? LayoutParameters { get; set; }
        public Color? BackgroundColor { get; private set; }

        public void SetBackgroundColor(Color color) => BackgroundColor = color;

        public virtual View? FindViewById(int id) => Id == id ? this : null;

        public virtual View? FindViewWithTag(object tag) => Equals(Tag, tag) ? this : null;
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context)
        {
        }

        public List<View> Children { get; } = new List<View>();

        /// <summary>
        /// Only appends. No parent is recorded, so a view already in a group is not refused as
        /// Android refuses it with IllegalStateException. A child with no LayoutParameters keeps
        /// none, where Android gives it the group's default layout parameters.
        /// </summary>
        public void AddView(View child) => Children.Add(child);

        public override View? FindViewById(int id) => base.FindViewById(id) ?? Children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);

        public override View? FindViewWithTag(object tag) => base.FindViewWithTag(tag) ?? Children.Select(c => c.FindViewWithTag(tag)).FirstOrDefault(v => v != null);

        public class LayoutParams
        {
            public const int MatchParent = -1;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; }
            public int Height { get; }
        }
    }
}

namespace Android.Widget
{
    using Android.Content;
    using Android.Views;

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public GravityFlags Gravity { get; set; }
        }
    }
}

namespace Android.Widget
{
    using Android.Content;
    using Android.Text;
    using Android.Views;

    public class EditText : View
    {
        public EditText(Context context) : base(context)
        {
        }

        public InputTypes InputType { get; set; }
    }
}
