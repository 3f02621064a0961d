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

		/// <summary>
		/// Adds the tool once, and its handler with it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RegisterTool(PMTool tool)
		{
			if (!registeredTools.Contains(tool))
				registeredTools.Add(tool);
			if (tool.PickHandler != null && !pickHandlers.Contains(tool.PickHandler))
				pickHandlers.Add(tool.PickHandler);
		}

		/// <summary>
		/// Takes the tool out; its handler stays registered (RemoveHandler takes that out).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void UnregisterTool(PMTool tool)
		{
			registeredTools.Remove(tool);
			activeTools.Remove(tool);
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
			if (currentHandler != null && currentHandler != handler)
				DeactivateHandler(currentHandler);
			SetCurrentHandler(handler);
			handler.IsActive = true;
			if (!silent)
				handler.EnterToolMode();
			// a handler may have several tools (a menu item and a tool-strip button)
			foreach (PMTool tool in registeredTools.FindAll(t => t.FindTool(handler) != null))
			{
				if (!activeTools.Contains(tool))
					activeTools.Add(tool);
				if (!silent)
					tool.EnterToolMode();
			}
			UpdateTools();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DeactivateHandler(AbstractPickHandler handler)
		{
			List<PMTool> tools = registeredTools.FindAll(t => t.FindTool(handler) != null);
			if (handler.IsActive)
			{
				handler.ExitToolMode();
				tools.ForEach(tool => tool.ExitToolMode());
			}
			handler.IsActive = false;
			activeTools.RemoveAll(tools.Contains);
			if (currentHandler == handler)
				SetCurrentHandler(null);
			UpdateTools();
		}

		/// <summary>
		/// Points every registered tool and handler at the form.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AttachToForm(TelneVexForm form)
		{
			foreach (PMTool tool in registeredTools)
				tool.PMForm = form;
			foreach (AbstractPickHandler handler in pickHandlers)
				handler.PMForm = form;
		}

		/// <summary>
		/// Each tool shows the image of its handler's state (after while active, before otherwise).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void UpdateTools()
		{
			foreach (PMTool tool in registeredTools)
			{
				if (tool.PickHandler != null)
					tool.SetImage();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RemoveHandler(AbstractPickHandler handler)
		{
			if (handler.IsActive || currentHandler == handler)
				DeactivateHandler(handler);
			pickHandlers.Remove(handler);
			registeredTools.RemoveAll(tool => tool.PickHandler == handler);
		}

		/// <summary>
		/// Attaches the registered tools to the form and adds their handlers to the form's list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CollectHandlers(TelneVexForm form, ref List<AbstractPickHandler> handlers)
		{
			AttachToForm(form);
			if (handlers == null)
				handlers = new List<AbstractPickHandler>();
			foreach (AbstractPickHandler handler in pickHandlers)
			{
				if (!handlers.Contains(handler))
					handlers.Add(handler);
			}
		}
	}
}
