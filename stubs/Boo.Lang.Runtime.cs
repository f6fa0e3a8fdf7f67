// Stand-in for the Boo runtime, which no registry serves here. The scripts import this namespace
// and use nothing from it; an empty namespace resolves only inside the same compilation, so this
// file is compiled with the scripts (src/Assembly-CSharp.csproj).
namespace Boo.Lang.Runtime
{
}
