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
using static ObtaNor.ObtaNor;
using GarteLio.Util;

namespace TelneVexTools
{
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
                if (pointerTools[i].Handler == a)
                    return pointerTools[i];
            }
            return null;
        }

        public static AbstractPickHandler AddPickHandler(Type a, TelneVexForm b)
        {
            // The handler type must have its first public constructor take exactly one argument,
            // the form's pick-refresh callback; any other signature fails at Invoke.
            AbstractPickHandler apickHandler = (AbstractPickHandler)a.GetConstructors()[0].Invoke(new object[1] { b.PickRefreshCallback });
            PMTool apmTool = new PMTool(apickHandler.Name + "Tool", b, apickHandler.Index);
            apickHandler.SetTool(apmTool);
            // Subscribes to a static event, so every call adds another BroadcastUnpick
            // subscription for the form.
            PMTool.PerformUnpick += new PMTool.PerformUnpickHandler(b.BroadcastUnpick);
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
                    if (a.Handler.PluginRunning)
                    {
                        a.Handler.PluginRunning = false;
                        a.HandlerBuffer.RemoveAll(delegate (AbstractPickHandler aa) { return true; });
                        a.ResetTool();
                        return true;
                    }
                    return false;
                });

                // RIP targets:
                targetTools.RemoveAll(delegate (PMTool a)
                {
                    if (a.Handler.PluginRunning)
                    {
                        a.Handler.PluginRunning = false;
                        a.HandlerBuffer.RemoveAll(delegate (AbstractPickHandler aa) { return true; });
                        a.ResetTool();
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
                    if (a.Handler == h)
                    {
                        a.ResetTool();
                        a.HandlerBuffer.RemoveAll(delegate (AbstractPickHandler aa) { return true; });
                        a.Handler.PluginRunning = false;
                        return true;
                    }
                    return false;
                });
            }
        }

        private static void SetFormPickHDLR(AbstractPickHandler a)
        {
            a.WakeUp();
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
                    bool aBool = pointerTools[i].Handler.ToString() != "TelneVex.RemnantTool" &&
                        (pointerTools[i].ToolName != "Slab" && pointerTools[i].ToolName != "Fabric");
                    bool bBool = pointerTools[i].Handler != a;
                    // A tool is skipped only when both tests fail: it is the passed handler and it
                    // is the remnant handler or is named Slab or Fabric. Every other pointer tool
                    // is deactivated.
                    if (aBool || bBool)
                        pointerTools[i].DeactivatePointerTool();
                }
                // Target tools are always put back to pointer mode here, whichever branch runs.
                foreach (PMTool tool in targetTools)
                    tool.DeactivatePointerTool();
            }
            else
            {
                for (int i = 0; i < pointerTools.Count; i++)
                {
                    if (pointerTools[i].Handler != a)
                        pointerTools[i].DeactivatePointerTool();
                }
                foreach (PMTool tool in targetTools)
                {
                    tool.DeactivatePointerTool();
                }
            }
        }

        public static void Broadcast(AbstractPickHandler a)
        {
            pointerTools.ForEach(delegate (PMTool aa)
            {
                aa.DeactivatePointerTool();
            });
            targetTools.ForEach(delegate (PMTool aa)
            {
                aa.DeactivateTargetTool();
            });
            // A null handler still clears every tool and leaves no active handler.
            if (a != null)
            {
                a.WakeUp();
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
                handlers[i].Close();
            }
            pointerTools.ForEach(delegate (PMTool a)
            {
                a.Reset();
                a.DeactivatePointerTool();
            });
            targetTools.ForEach(delegate (PMTool a)
            {
                a.Reset();
                a.DeactivateTargetTool();
            });
            // Sleep runs before the field is nulled, while the handler can still be reached.
            if (activeHandler != null)
            {
                activeHandler.Sleep();
            }
            DisplayForm.FormInstance.SetInstructions(null);
            handlers.Clear();
            pointerTools.Clear();
            targetTools.Clear();
            activeHandler = null;
        }
    }
}
