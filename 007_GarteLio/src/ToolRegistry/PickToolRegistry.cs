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
			return currentHandler;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RegisterTool(PMTool tool)
		{
			if (!registeredTools.Contains(tool))
				registeredTools.Add(tool);
			if (tool.PickHandler != null && !pickHandlers.Contains(tool.PickHandler))
				pickHandlers.Add(tool.PickHandler);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void UnregisterTool(PMTool tool)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PMTool FindToolForHandler(AbstractPickHandler handler)
		{
			foreach (PMTool tool in registeredTools)
			{
				PMTool found = tool.FindTool(handler);
				if (found != null)
					return found;
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SetCurrentHandler(AbstractPickHandler handler)
		{
			currentHandler = handler;
		}

		/// <summary>
		/// The silent flag lets a caller activate a handler without the usual side effects. It
		/// defaults to false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ActivateHandler(AbstractPickHandler handler, bool silent = false)
		{
			SetCurrentHandler(handler);
			handler.IsActive = true;
			handler.EnterToolMode(silent);
			foreach (PMTool tool in registeredTools)
			{
				if (tool.FindTool(handler) != null)
				{
					tool.EnterToolMode();
					tool.SetImage();
					activeTools.Add(tool);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DeactivateHandler(AbstractPickHandler handler)
		{
			handler.IsActive = false;
			handler.ExitToolMode();
			foreach (PMTool tool in activeTools.FindAll(t => t.FindTool(handler) != null))
			{
				tool.ExitToolMode();
				tool.SetImage();
				activeTools.Remove(tool);
			}
			if (currentHandler == handler)
				SetCurrentHandler(null);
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
			foreach (AbstractPickHandler handler in pickHandlers)
			{
				if (handler.PMForm == form && !handlers.Contains(handler))
					handlers.Add(handler);
			}
		}
	}
}
