/*
 * Immutable record pairing a remote folder and file name with a local path, compared by value.
 */
namespace JalroRix.Engine;

internal sealed record MediaReference(
    string RemoteFolder,
    string FileName,
    string LocalPath);
