/*
 * Implements the legacy Rhino printer communication contract as a partial class: it exposes
 * printer events, answers status and identity queries with fixed values, and keeps an unmanaged
 * image download buffer and a progress reporter. Each event is stored in a private delegate field,
 * and subscribers change it through synchronized add and remove accessors. Matching protected
 * raise_ methods copy the field before invoking it. AllocImageBuffer always frees any earlier
 * buffer before allocating, so at most one image buffer is held at a time. Disposal and
 * ReleaseGateway both end in eot().
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using DYMO.Printer.Communication.Base;

namespace dymo.rcl
{
    public partial class ManagedRhinoDeviceGateway : ILegacyRhinoCommunication, IDisposable
    {
        /// <summary>
        /// Backing delegate for OnUSBPrinterDisconnect; null means no subscribers. Each of the
        /// following fields backs the event of the matching name in the same way.
        /// </summary>
        private System.EventHandler m_onUSBPrinterDisconnect;

        private RhinoComLibraryProgressChangedHandler m_progressChanged;

        private System.EventHandler m_onCassetteIdentifierChanged;

        private System.EventHandler m_onPrinterException;

        private System.EventHandler m_onBatteryStatusChanged;

        private System.EventHandler m_onBatteryChargedPercentageChanged;

        private PrinterStatusChangedHandler m_onPrinterStatusChanged;

        private PrintInterruptHandler m_onPrintInterrupt;

        /// <summary>
        /// Same call that both Dispose paths make, so releasing here or disposing ends the same
        /// way.
        /// </summary>
        private void ReleaseGateway()
        {
            eot();
        }

        public virtual event System.EventHandler OnUSBPrinterDisconnect
        {

            // Synchronized on an instance accessor locks on this object, so concurrent subscribe
            // and unsubscribe calls cannot lose each other's Combine or Remove result.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_onUSBPrinterDisconnect = (System.EventHandler)System.Delegate.Combine(this.m_onUSBPrinterDisconnect, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onUSBPrinterDisconnect = (System.EventHandler)System.Delegate.Remove(this.m_onUSBPrinterDisconnect, value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnUSBPrinterDisconnect(object value0, System.EventArgs value1)
        {
            // Copying to a local first means a handler removed on another thread after the null
            // check cannot turn the invoke into a null dereference.
            System.EventHandler handler = this.m_onUSBPrinterDisconnect;
            if ((handler != null))
            {
                handler.Invoke(value0, value1);
            }
        }

        /// <summary>
        /// Returns an empty string, not null, so callers can use the result without a null check.
        /// </summary>
        public virtual string GetPrinterType()
        {
            return "";
        }

        public virtual string GetUpdateLibraryPath()
        {
            return "path";
        }

        public virtual void CutLabel()
        {
        }

        /// <summary>
        /// Builds a new empty list on every call, so a caller that adds to it never affects later
        /// results.
        /// </summary>
        public virtual System.Collections.Generic.List<PrinterStatusItem> GetPrinterStatus()
        {
            return new System.Collections.Generic.List<PrinterStatusItem>();
        }

        public virtual System.Collections.Generic.List<PrinterStatusItem> GetFilteredPrinterErrorStatus()
        {
            return new System.Collections.Generic.List<PrinterStatusItem>();
        }

        /// <summary>
        /// Always reports 0 regardless of any battery state.
        /// </summary>
        public virtual int GetBatteryChargedPercentage()
        {
            return 0;
        }

        public virtual void ResumePrinting()
        {
        }

        public virtual void ClearErrors()
        {
        }

        public virtual string GetCassetteIdentifier()
        {
            return "Test Cassete";
        }

        public virtual event RhinoComLibraryProgressChangedHandler ProgressChanged
        {

            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_progressChanged = (RhinoComLibraryProgressChangedHandler)System.Delegate.Combine(this.m_progressChanged, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_progressChanged = (RhinoComLibraryProgressChangedHandler)System.Delegate.Remove(this.m_progressChanged, value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_ProgressChanged(int value0, int value1, int value2, ref bool value3)
        {
            RhinoComLibraryProgressChangedHandler handler = this.m_progressChanged;
            if ((handler != null))
            {
                // The handler gets cancel as an out argument and must assign it; with several
                // subscribers, the value written by the last one invoked is what the caller sees.
                handler.Invoke(value0, value1, value2, out value3);
            }
        }

        public virtual event System.EventHandler OnCassetteIdentifierChanged
        {

            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_onCassetteIdentifierChanged = (System.EventHandler)System.Delegate.Combine(this.m_onCassetteIdentifierChanged, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onCassetteIdentifierChanged = (System.EventHandler)System.Delegate.Remove(this.m_onCassetteIdentifierChanged, value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnCassetteIdentifierChanged(object value0, System.EventArgs value1)
        {
            System.EventHandler handler = this.m_onCassetteIdentifierChanged;
            if ((handler != null))
            {
                handler.Invoke(value0, value1);
            }
        }

        public virtual event System.EventHandler OnPrinterException
        {

            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_onPrinterException = (System.EventHandler)System.Delegate.Combine(this.m_onPrinterException, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onPrinterException = (System.EventHandler)System.Delegate.Remove(this.m_onPrinterException, value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnPrinterException(object value0, System.EventArgs value1)
        {
            System.EventHandler handler = this.m_onPrinterException;
            if ((handler != null))
            {
                handler.Invoke(value0, value1);
            }
        }

        public virtual event System.EventHandler OnBatteryStatusChanged
        {

            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_onBatteryStatusChanged = (System.EventHandler)System.Delegate.Combine(this.m_onBatteryStatusChanged, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onBatteryStatusChanged = (System.EventHandler)System.Delegate.Remove(this.m_onBatteryStatusChanged, value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnBatteryStatusChanged(object value0, System.EventArgs value1)
        {
            System.EventHandler handler = this.m_onBatteryStatusChanged;
            if ((handler != null))
            {
                handler.Invoke(value0, value1);
            }
        }

        public virtual event System.EventHandler OnBatteryChargedPercentageChanged
        {

            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_onBatteryChargedPercentageChanged = (System.EventHandler)System.Delegate.Combine(this.m_onBatteryChargedPercentageChanged, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onBatteryChargedPercentageChanged = (System.EventHandler)System.Delegate.Remove(this.m_onBatteryChargedPercentageChanged, value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnBatteryChargedPercentageChanged(object value0, System.EventArgs value1)
        {
            System.EventHandler handler = this.m_onBatteryChargedPercentageChanged;
            if ((handler != null))
            {
                handler.Invoke(value0, value1);
            }
        }

        public virtual event PrinterStatusChangedHandler OnPrinterStatusChanged
        {

            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_onPrinterStatusChanged = (PrinterStatusChangedHandler)System.Delegate.Combine(this.m_onPrinterStatusChanged, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onPrinterStatusChanged = (PrinterStatusChangedHandler)System.Delegate.Remove(this.m_onPrinterStatusChanged, value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnPrinterStatusChanged(
                    object value0,
                    PrinterStatusEventArgs value1)
        {
            PrinterStatusChangedHandler handler = this.m_onPrinterStatusChanged;
            if ((handler != null))
            {
                handler.Invoke(value0, value1);
            }
        }

        public virtual event PrintInterruptHandler OnPrintInterrupt
        {

            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_onPrintInterrupt = (PrintInterruptHandler)System.Delegate.Combine(this.m_onPrintInterrupt, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onPrintInterrupt = (PrintInterruptHandler)System.Delegate.Remove(this.m_onPrintInterrupt, value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnPrintInterrupt(
                    object value0,
                    PrintInterruptEventArgs value1)
        {
            PrintInterruptHandler handler = this.m_onPrintInterrupt;
            if ((handler != null))
            {
                handler.Invoke(value0, value1);
            }
        }

        /// <summary>
        /// No method in this file reads or writes these three fields.
        /// </summary>
        private int m_deviceIndex;

        private string m_printerName;

        private bool m_locked;

        /// <summary>
        /// Raw unmanaged pointer; nothing in this file allocates or frees it.
        /// </summary>
        private unsafe CCommHelper* m_commHelper;

        /// <summary>
        /// Unmanaged buffer owned by this instance. It is set only by AllocImageBuffer and cleared
        /// only by FreeImageBuffer, which also resets the size and validity fields.
        /// </summary>
        private unsafe byte* m_downloadImageBuffer;

        /// <summary>
        /// Stays 0 while the buffer is null, because it is assigned only after a successful
        /// allocation.
        /// </summary>
        private int m_downloadImageBufferSize;

        /// <summary>
        /// Cleared whenever the buffer is freed; no method here sets it to true.
        /// </summary>
        private bool m_downloadImageValid;

        [return: MarshalAs(UnmanagedType.U1)]
        private bool RaiseProgressIfNeeded(int Min, int Max, int Pos)
        {
            int percent;
            bool cancel;
    
            cancel = false;
            // Rounds half up to a whole percent of Pos within Min..Max. For example, Min 0, Max
            // 200 and Pos 51 give 51*100/200 = 25.5, plus 0.5 is 26.0, and the floor is 26.
            percent = (int)System.Math.Floor(((((double)(Pos - Min)) * 100)
            / ((double)(Max - Min))) + 0.5);
            // Raising only when the rounded value changes avoids flooding subscribers while many
            // positions map to the same percent.
            if (percent != Module1.uw) 
            {
                raise_ProgressChanged(0, 100, percent, ref cancel);
                // Stored after the handlers run, so a cancelled step still records the percent it
                // reported.
                Module1.uw = percent;
                if (cancel)
                {
                    return true;
                }
            }
            return false;
        }

        private unsafe void FreeImageBuffer()
        {
            // Checking for null makes repeated calls harmless, and it leaves the fields untouched
            // when nothing is held.
            if (m_downloadImageBuffer != null)
            {
                Module1.free((void*)m_downloadImageBuffer);
                m_downloadImageBuffer = null;
                m_downloadImageBufferSize = 0;
                m_downloadImageValid = false;
            }
        }

        private unsafe void AllocImageBuffer(uint size)
        {
            void* buffer;
                
            // Releasing first keeps a second allocation from leaking the earlier buffer, and it
            // clears m_downloadImageValid along with it.
            FreeImageBuffer();
            buffer = Module1.malloc(size);
            m_downloadImageBuffer = (byte*)(buffer);
            // If allocation returns null, the buffer field is null and the size stays 0 from the
            // earlier free, so later code can test either field.
            if (buffer != null) {
                m_downloadImageBufferSize = (int)size;
            }
        }

        private static TemplateFileType GetTemplateFileType(string filename)
        {
            string extension;
                
            // Path.GetExtension includes the leading dot and returns an empty string when there is
            // no extension.
            extension = System.IO.Path.GetExtension(filename);
            // Comparisons are exact and case-sensitive, so "label.pptemplate" does not match here.
            if (extension == ".PPTemplate")
            {
                return TemplateFileType.RPP_TEMPLATE;
            }
            if (extension == ".ATTemplate")
            {
                return TemplateFileType.RAT_TEMPLATE;
            }
            // Any other extension, including none, falls through to RLBX_TEMPLATE; for example,
            // "tag.lbx" and "notes" both give RLBX_TEMPLATE.
            return extension == ".MMTemplate" ? TemplateFileType.RMM_TEMPLATE : TemplateFileType.RLBX_TEMPLATE;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose( [MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // The disposing flag is ignored; explicit and finalizer-style calls both run eot().
            this.eot();
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Suppressing finalization after the explicit release keeps the runtime from
            // scheduling a second cleanup for this object.
            System.GC.SuppressFinalize(this);
        }
    }
}
