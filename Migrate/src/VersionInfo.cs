namespace Migrate
{
    //Major and minor version of the application, as read from tbl_Version or the installed program.
    public class VersionInfo
    {
        //Major version number.
        public int MajorVersion { get; set; }

        //Minor version number.
        public int MinorVersion { get; set; }
    }
}
