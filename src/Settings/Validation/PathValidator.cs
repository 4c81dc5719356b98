using System.IO;
using System.Linq;

namespace Lanvania.Common.Settings.Validation
{
    /// <summary>
    /// A path passes only if it is a string, has an allowed extension (any, when none are set) and
    /// names an existing file.
    /// </summary>
    public class PathValidator : ValidatorBase
    {
        public bool AllowEmpty { get; set; }
        public string[] AllowedExtensions { get; set; }

        public override bool IsValid(object value)
        {
            // Validation only supports certain types.
            var path = value as string;
            // Non-string values fail before AllowEmpty is considered.
            if (path == null) return false;

            // After the null check only the empty string reaches here.
            if (string.IsNullOrEmpty(path))
                return AllowEmpty;

            // Compared without a leading dot and ignoring case, so ".TXT" matches "txt".
            if (AllowedExtensions != null && !AllowedExtensions.Any(x => x.TrimStart('.').Equals(Path.GetExtension(path).TrimStart('.'), System.StringComparison.InvariantCultureIgnoreCase)))
                return false;

            // Checked last; the result changes as files appear or disappear.
            return File.Exists(path);
        }

        public override string GetErrorMessage()
        {
            return "Path must point to a file that exists.";
        }

        public override ValidatorBase Copy()
        {
            return new PathValidator { AllowEmpty = AllowEmpty, AllowedExtensions = AllowedExtensions };
        }
    }
}
