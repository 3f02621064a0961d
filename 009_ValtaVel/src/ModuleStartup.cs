/*
 * The static constructor runs two calls on zsatHrv1Zee19Nje6hOG.F7Q2iqv1JJJjlpgc33xw once, before
 * ModuleStartup is first used.
 */
using System.Runtime.CompilerServices;

internal sealed class ModuleStartup
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	static ModuleStartup()
	{
		zsatHrv1Zee19Nje6hOG.F7Q2iqv1JJJjlpgc33xw.HDkv1z3cLav();
		zsatHrv1Zee19Nje6hOG.F7Q2iqv1JJJjlpgc33xw.dEIv1ErDVO0();
	}
}
