/*
 * Wraps a MEF part definition and reads the contract name and metadata of its first export
 * definition, re-reading that export on every call.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Primitives;
using System.Linq;

namespace Prism.Common.MEFHelpers
{
    public class ComposablePartHelper
    {
        private readonly ComposablePartDefinition _part;

        public ComposablePartHelper(ComposablePartDefinition part)
        {
            _part = part;
        }

        public IDictionary<string, object> UserMetadata
        {
            get
            {

                // First() throws InvalidOperationException when the part has no export
                // definitions.
                var export = _part.ExportDefinitions.First();

                return export.Metadata;
            }
        }

        public object UserMetadataValue(string key)
        {
            // A key absent from the metadata throws KeyNotFoundException.
            return UserMetadata[key];
        }

        public bool BoolUserMetadataValue(string key)
        {
            // Parsing goes through ToString, so a stored bool or the text "true"/"False" succeeds;
            // other text throws FormatException and a null value throws NullReferenceException.
            return bool.Parse(UserMetadataValue(key).ToString());
        }

        public string ContractName
        {
            get
            {
                var export = _part.ExportDefinitions.First();

                return export.ContractName;
            }
        }
    }
}
