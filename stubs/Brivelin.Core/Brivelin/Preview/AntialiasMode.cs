// Stand-in for the program's missing core framework.
namespace Brivelin.Preview
{
    /// <summary>How a preview's rendering is smoothed.</summary>
    public enum AntialiasMode
    {
        None,
        Window,
        Oversampling,
    }
}
