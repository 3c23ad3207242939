/*
 * A single call writes an export to the named file and returns a success flag.
 */
namespace ExporterClassLibrary
{
    public interface IExportable
    {
        bool ExportToFile(string sOutputFileName);
    }
}
