using System;
using GarteLio;
using System.Windows.Forms;
using FENDETO;
using GarviZo;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using TelneVex;
using ObtaNor;
using System.Security.Policy;
using System.Data.SqlTypes;
using ServiceContracts;
using ToolRegistry;

namespace TelneVexTools
{
    /// <summary>
    /// Pointer and target tool lists over the editor's tool registry (PickToolRegistry): a handler
    /// woken here becomes the registry's current handler, a handler put to sleep leaves it.
    /// </summary>
    internal class TelneVexTool
    {

        static AbstractPickHandler activeHandler;
        protected static List<PMTool> pointerTools = new List<PMTool>();
        protected static List<PMTool> targetTools = new List<PMTool>();
        protected static List<AbstractPickHandler> handlers = new List<AbstractPickHandler>();

        public static AbstractPickHandler ActiveHandler { get { return activeHandler; } }

        public static void AddPointerTool(PMTool a)
        {
            pointerTools.Add(a);
        }

        public static void AddTargetTool(PMTool a)
        {
            targetTools.Add(a);
        }

        public static PMTool FetchToolForHandler(AbstractPickHandler a)
        {
            for (int i = 0; i < pointerTools.Count; i++)
            {
                if (pointerTools[i].PickHandler == a)
                    return pointerTools[i];
            }
            return null;
        }

        public static AbstractPickHandler AddPickHandler(Type a, TelneVexForm b)
        {
            // The handler type needs a public parameterless constructor, as the editor's handlers
            // have; its tool is a tool-strip button of the form's, registered with the registry.
            AbstractPickHandler apickHandler = (AbstractPickHandler)Activator.CreateInstance(a);
            apickHandler.PMForm = b;
            PMTool apmTool = new PMAnimatedToolstripButton { Name = apickHandler.CommandName + "Tool", PMForm = b, PickHandler = apickHandler };
            PickToolRegistry.RegisterTool(apmTool);
            DisplayForm.FormInstance.Form = b;
            AddPointerTool(apmTool);
            return apickHandler;
        }

        // Cleanly remove previously-registered tools & their handlers from the telnevex system.
        // * If `h` is non-null, we remove only the tool whose Handler == h (targets only).
        // * Otherwise, we remove all pointer tools whose Handler.PluginRunning is true, plus
        //   any target tools whose Handler.PluginRunning is true.
        // In all cases, any removed tool also has its handler buffer emptied,
        // so it no longer participates in pick-broadcast.
        public static void CleanUpOldTools(AbstractPickHandler h)
        {
            if (h == null)  // practical default mode
            {
                // kill pointers:
                pointerTools.RemoveAll(delegate (PMTool a)
                {
                    // Only tools whose handler still has PluginRunning set are dropped; the flag
                    // is cleared first so the handler stops counting as running once its tool is
                    // gone.
                    if (a.PickHandler.PluginRunning)
                    {
                        a.PickHandler.PluginRunning = false;
                        PickToolRegistry.UnregisterTool(a);
                        a.SetImage();
                        return true;
                    }
                    return false;
                });

                // RIP targets:
                targetTools.RemoveAll(delegate (PMTool a)
                {
                    if (a.PickHandler.PluginRunning)
                    {
                        a.PickHandler.PluginRunning = false;
                        PickToolRegistry.UnregisterTool(a);
                        a.SetImage();
                        return true;
                    }
                    return false;
                });
            }
            else  // specific handler cleanups
            {
                // typically want to only clear target-tool if plug-ins get dumped.
                targetTools.RemoveAll(delegate (PMTool a)
                {
                    // Matched by reference; a handler that is only a pointer tool is left
                    // registered in this branch.
                    if (a.PickHandler == h)
                    {
                        a.SetImage();
                        PickToolRegistry.UnregisterTool(a);
                        a.PickHandler.PluginRunning = false;
                        return true;
                    }
                    return false;
                });
            }
        }

        private static void SetFormPickHDLR(AbstractPickHandler a)
        {
            PickToolRegistry.ActivateHandler(a);
            activeHandler = a;
        }

        public static void PointerToolBroadcast(AbstractPickHandler a, bool b = false)
        {
            if (b)
            {
                for (int i = 0; i < pointerTools.Count; i++)
                {
                    // Pointer tools are compared by Handler.ToString(), so this relies on the
                    // handler type keeping that exact full name.
                    bool aBool = pointerTools[i].PickHandler.ToString() != "TelneVex.RemnantTool" &&
                        (pointerTools[i].PickHandler.CommandName != "Slab" && pointerTools[i].PickHandler.CommandName != "Fabric");
                    bool bBool = pointerTools[i].PickHandler != a;
                    // A tool is skipped only when both tests fail: it is the passed handler and it
                    // is the remnant handler or is named Slab or Fabric. Every other pointer tool
                    // is deactivated.
                    if (aBool || bBool)
                        pointerTools[i].ExitToolMode();
                }
                // Target tools are always put back to pointer mode here, whichever branch runs.
                foreach (PMTool tool in targetTools)
                    tool.ExitToolMode();
            }
            else
            {
                for (int i = 0; i < pointerTools.Count; i++)
                {
                    if (pointerTools[i].PickHandler != a)
                        pointerTools[i].ExitToolMode();
                }
                foreach (PMTool tool in targetTools)
                {
                    tool.ExitToolMode();
                }
            }
        }

        public static void Broadcast(AbstractPickHandler a)
        {
            pointerTools.ForEach(delegate (PMTool aa)
            {
                aa.ExitToolMode();
            });
            targetTools.ForEach(delegate (PMTool aa)
            {
                aa.ExitToolMode();
            });
            // A null handler still clears every tool and leaves no active handler.
            if (a != null)
            {
                PickToolRegistry.ActivateHandler(a);
            }
            activeHandler = a;
        }

        /// <summary>
        /// Handlers are closed and tools reset before the lists are cleared; clearing first would
        /// leave them without their close and reset.
        /// </summary>
        private static void Deactivate()
        {
            for (int i = 0; i < handlers.Count; i++)
            {
                PickToolRegistry.RemoveHandler(handlers[i]);
            }
            pointerTools.ForEach(delegate (PMTool a)
            {
                a.ExitToolMode();
                a.SetImage();
            });
            targetTools.ForEach(delegate (PMTool a)
            {
                a.ExitToolMode();
                a.SetImage();
            });
            // Sleep runs before the field is nulled, while the handler can still be reached.
            if (activeHandler != null)
            {
                PickToolRegistry.DeactivateHandler(activeHandler);
            }
            DisplayForm.FormInstance.SetInstructions(null);
            handlers.Clear();
            pointerTools.Clear();
            targetTools.Clear();
            activeHandler = null;
        }
    }
}
