// Replacement for the maker's Utils library (not available): so far only the namespace,
// which 002_TELBELIARemoteServer imports (`using Utils;`) without using anything from it.
namespace Utils { internal static class Namespace { } }
