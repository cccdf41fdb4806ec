/*
 * Serves static web files first from resources embedded in the given assembly, then from a
 * "wwwroot" folder next to that assembly, and otherwise from an empty provider. Each lookup method
 * tries the sources in that order and returns the first match.
 */
using Microsoft.Extensions.FileProviders;
using System.IO;
using System.Reflection;

namespace Welbelio.Glow.Base.GUI.Desktop.Blazor
{
    public sealed class DesktopFileProvider : IFileProvider
    {
        private EmbeddedFileProvider embeddedFileProvider;
        private PhysicalFileProvider physicalFileProvider;
        private readonly NullFileProvider nullFileProvider=new NullFileProvider();

        public DesktopFileProvider(Assembly embeddedFileAssembly, string baseNamespace)
        {
            embeddedFileProvider = new EmbeddedFileProvider(embeddedFileAssembly, baseNamespace);
            // The physical folder is optional; when it is missing, lookups fall through from
            // embedded resources to the empty provider.
            string path = Path.Combine(Path.GetDirectoryName(embeddedFileAssembly.Location), "wwwroot");
            if (Directory.Exists(path))
            {
                physicalFileProvider = new PhysicalFileProvider(path);
            }
        }

        public IDirectoryContents GetDirectoryContents(string subpath)
        {
            // Embedded resource names use dots instead of slashes, so "css/site.css" is looked up
            // as "css.site.css"; the physical provider receives the original path.
            var contents1 = embeddedFileProvider.GetDirectoryContents(subpath.Replace("/","."));
            if (contents1.Exists)
                return contents1;

            if (physicalFileProvider != null)
                return physicalFileProvider.GetDirectoryContents(subpath);
            return nullFileProvider.GetDirectoryContents(subpath);
        }

        public IFileInfo GetFileInfo(string subpath)
        {
            var fileinfo = embeddedFileProvider.GetFileInfo(subpath.Replace("/","."));
            if (fileinfo.Exists)
                return fileinfo;

            if (physicalFileProvider != null)
                return physicalFileProvider.GetFileInfo(subpath);
            return nullFileProvider.GetFileInfo(subpath);
        }

        public Microsoft.Extensions.Primitives.IChangeToken Watch(string filter)
        {
            // The physical folder is watched only when the embedded provider returns no change
            // token.
            var change = embeddedFileProvider.Watch(filter);

            if (change != null)
                return change;

            if (physicalFileProvider != null)
                return physicalFileProvider.Watch(filter);
            return nullFileProvider.Watch(filter);
        }
    }
}
