/*
 * Hosts a CircularLoadingIndicator that is built and run on its own STA background thread and
 * shown in this control's tree through a HostVisual. The constructor starts that thread, waits on
 * s_event until the spinner has been created, and then sets the HostVisual as Child. IsActive
 * forwards on and off changes to the spinner.
 */
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace PelriBex.Presentation.Controls
{
    public class LoadingIndicator : VisualWrapper
    {
        /// <summary>
        /// Static and shared by all instances; it resets itself after releasing one waiting
        /// constructor.
        /// </summary>
        private static AutoResetEvent s_event = new AutoResetEvent(false);
        bool isActive;
        private FrameworkElement chld;

        public LoadingIndicator()
        {
            this.Child = CreateIndicatorOnWorkerThread();
        }

        /// <summary>
        /// Only a change of value reaches the spinner; setting the current value again does
        /// nothing.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return this.isActive;
            }

            set
            {
                if (value && !this.isActive)
                {
                    ((CircularLoadingIndicator)chld).RaiseActivated();
                    this.isActive = value;
                }
                else if (!value && this.isActive)
                {
                    ((CircularLoadingIndicator)chld).RaiseDeActivated();
                    this.isActive = value;
                }
            }
        }

        private HostVisual CreateIndicatorOnWorkerThread()
        {
            HostVisual hostVisual = new HostVisual();
            Thread indicatorThread =
                new Thread(new ParameterizedThreadStart(IndicatorThread));
            indicatorThread.SetApartmentState(ApartmentState.STA);
            // A background thread, so it does not keep the process alive on exit.
            indicatorThread.IsBackground = true;
            indicatorThread.Start(hostVisual);
            s_event.WaitOne();
            return hostVisual;
        }

        private FrameworkElement CreateIndicator()
        {
            var c = new CircularLoadingIndicator()
            {
                Width = 130d,
                Height = 130d
            };
            chld = c;
            return c;
        }

        private void IndicatorThread(object arg)
        {
            HostVisual parent = (HostVisual)arg;
            VisualTargetPresentationSource presentation =
                new VisualTargetPresentationSource(parent);
            presentation.RootVisual = CreateIndicator();
            // Signalled once the spinner exists, so chld is set when the constructor returns.
            s_event.Set();
            // Keeps this thread processing the spinner's work until its dispatcher is shut down.
            Dispatcher.Run();
        }
    }
}
