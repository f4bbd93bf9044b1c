// Stand-in for outside namespaces that 005_BrineTra's files name only in using lines
// (NDIBehavior.Bugs.cs, NDIBehavior.SingleItem.cs, NDIBehavior.SingleL3.cs, ArtistBumpForm.cs,
// SessionData.cs, PreferencesControl.EndpointDialog.cs). Their libraries are neither in the repo
// nor on NuGet and no type of theirs is used; only backup's BinaryReader and BinaryWriter are
// named (by aliases, used no further). Compiled into BrineTra by 005_BrineTra/BrineTra.csproj.

namespace backup
{
    internal class BinaryReader { }
    internal class BinaryWriter { }
}

namespace RR { }
namespace IxraNexCommon { }
namespace EasyCallBase { }
namespace QUARILIXCountSheetSync { }
namespace NDILib { }
namespace NDIlib { }
