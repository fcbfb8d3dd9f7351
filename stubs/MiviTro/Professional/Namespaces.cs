// Part of the engine stand-in (stubs/MiviTro): engine namespaces that the project's files import without using a type of theirs; each holds a marker so the import resolves.
namespace MiviTro.Professional.Interfaces { internal static class NamespaceMarker { } }
namespace MiviTro.Professional.DocumentManagers { internal static class NamespaceMarker { } }
namespace MiviTro.Professional.ConversionUtilities { internal static class NamespaceMarker { } }
namespace MiviTro.Professional.ComponentModel { internal static class NamespaceMarker { } }
namespace MiviTro.Professional.Attributes { internal static class NamespaceMarker { } }
namespace MiviTro.Professional.Resources { internal static class NamespaceMarker { } }
namespace MiviTro.Professional.vdCommandLine { internal static class NamespaceMarker { } }
namespace MiviTro.Professional.CommandLines { internal static class NamespaceMarker { } }
