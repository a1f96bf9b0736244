/*
 * Queues annotation redraws through the dispatcher at Render priority. InvalidateAnnotations sets
 * the panning flag before queuing, while UpdateAnnotations writes the layout-only setting and uses
 * a pending flag to avoid queuing again.
 */
using System ;
using System.Windows.Controls ;
using System.Windows.Controls.Primitives ;
using System.Windows ;
using ImageGear.Display;

namespace ImageGear.Windows.Controls
  {
    public  partial class PageView : Control, IImGearCommandManager, IImGearScrollableView
    {
        /// <summary>
        /// Schedules a refresh of the annotation marks.
        /// </summary>
        internal  void         InvalidateAnnotations(bool   immediate)
        {
            // Without a display in progress, nothing is queued and isPanning is left unchanged.
            if    ((null == inProgressDisplay))
                return;
            isPanning = true;
            // isPanning ends false only for a non-immediate call with WPF scale settings; every
            // other call leaves it true.
            if    ((!(immediate)))
                if    ((AnnotationScaleSettings is ImageGear.Display.ImGearWpfDisplayScaleSettings))
                    isPanning = immediate;
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new Action<object>(DrawAnnotations), this);
        }

        #region 'UpdateAnnotations'  method

        /// <summary>
        /// Updates the layout for the visible annotation indications.
        /// </summary>
        /// <param name="updateLayoutOnly">Indicates whether only layout needs to be updated.</param>
        public  void UpdateAnnotations(bool updateLayoutOnly)
        {
            // Only a full update with WPF scale settings writes this setting, and it writes false;
            // a layout-only call leaves it unchanged.
            if    ((!(updateLayoutOnly)))
                if    ((AnnotationScaleSettings is ImageGear.Display.ImGearWpfDisplayScaleSettings))
                    ((AnnotationScaleSettings as ImageGear.Display.ImGearWpfDisplayScaleSettings)).UpdateLayoutOnly = updateLayoutOnly;
            // While annotationsPending is set, further calls queue nothing, so repeated requests
            // share one draw.
            if    ((!(annotationsPending)))
            {
                // Without a display the flag stays clear, so a later call can still queue a draw.
                if    ((this.Display != null))
                {
                    annotationsPending = true;
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new Action<object>(DrawAnnotations), this);
                }
            }
        }
        #endregion 'UpdateAnnotations'  method
    }
}
