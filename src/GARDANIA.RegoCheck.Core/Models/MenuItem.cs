namespace GARDANIA.RegoCheck.Core.Models
{
    /// <summary>
    /// One entry of the flyout layout's menu.
    /// </summary>
    public class MenuItem
    {
        public string Title { get; set; }
        public string Icon { get; set; }
        public bool IsSelected { get; set; }
    }
}
