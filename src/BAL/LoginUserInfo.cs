/*
 * Process-wide static identity that WriteUserLog stamps on each log row.
 */
namespace BAL
{
    public static class LoginUserInfo
    {
        public static string CompId { get; set; }
        public static string SiteId { get; set; }
        public static string UserId { get; set; }
    }
}
