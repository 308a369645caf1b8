// Stand-in for VoxelBusters.Utility string extensions: Fill formats the receiver with the arguments.
namespace VoxelBusters.Utility
{
    public static class StringExtensions
    {
        public static string Fill(this string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}
