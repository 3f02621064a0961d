using PririRen;
using TelneVex;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ToolRegistry
{
	/// <summary>
	/// Static registry of pick tools. All state is held in static fields, so every form in the
	/// process shares one set of tools and handlers.
	/// </summary>
	internal class PickToolRegistry
	{
		/// <summary>
		/// The single handler treated as current. It is changed only through SetCurrentHandler.
		/// </summary>
		private static AbstractPickHandler currentHandler;

		protected static List<PMTool> registeredTools;

		protected static List<PMTool> activeTools;

		protected static List<AbstractPickHandler> pickHandlers;

		/// <summary>
		/// Creates the three lists once, before any static member is used, so the registry methods
		/// never see a null list.
		/// </summary>
		static PickToolRegistry()
		{
			registeredTools = new List<PMTool>();
			activeTools = new List<PMTool>();
			pickHandlers = new List<AbstractPickHandler>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AbstractPickHandler GetCurrentHandler()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RegisterTool(PMTool tool)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void UnregisterTool(PMTool tool)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PMTool FindToolForHandler(AbstractPickHandler handler)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SetCurrentHandler(AbstractPickHandler handler)
		{
		}

		/// <summary>
		/// The silent flag lets a caller activate a handler without the usual side effects. It
		/// defaults to false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ActivateHandler(AbstractPickHandler handler, bool silent = false)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DeactivateHandler(AbstractPickHandler handler)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AttachToForm(TelneVexForm form)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void UpdateTools()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RemoveHandler(AbstractPickHandler handler)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CollectHandlers(TelneVexForm form, ref List<AbstractPickHandler> handlers)
		{
		}
	}
}
