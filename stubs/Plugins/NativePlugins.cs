// Stand-in for the native share plug-in (VoxelBusters.NativePlugins): no share sheet or mail
// composer opens; ShowView prints what would be shared and reports the view closed.
using System;

namespace VoxelBusters.NativePlugins
{
    public enum ShareResult { CLOSED }

    public delegate void SharingCompletion(ShareResult result);

    public abstract class ShareView
    {
        internal abstract string Describe();
    }

    public class ShareSheet : ShareView
    {
        public string Text;
        public string URL;

        internal override string Describe() { return "share sheet: " + Text + " " + URL; }
    }

    public class MailShareComposer : ShareView
    {
        public string Subject;
        public string Body;

        internal override string Describe() { return "mail: " + Subject + " / " + Body; }
    }

    public static class NPBinding
    {
        public static readonly UIBinding UI = new UIBinding();
        public static readonly SharingBinding Sharing = new SharingBinding();
    }

    public class UIBinding
    {
        public void SetPopoverPointAtLastTouchPosition() { }
    }

    public class SharingBinding
    {
        public void ShowView(ShareView view, SharingCompletion onCompletion)
        {
            Console.WriteLine(view.Describe());
            onCompletion(ShareResult.CLOSED);
        }
    }
}
