/*
 * Wraps the simulation settings controls in typed properties, converting between float and the
 * NumericUpDown decimal values. Auto K-Opt locks the K box to the last value given through KOpt,
 * and the GPU box raises OnGPUAccelUseChange.
 */
using System;
using System.Windows.Forms;

namespace SpringEmbedders
{
    public partial class SimulationParameters : UserControl
    {
        public SimulationParameters()
        {
            InitializeComponent();
        }

        private EventHandler onGPUAccelUseChange;
        public event EventHandler OnGPUAccelUseChange
        {
            add { onGPUAccelUseChange += value; }
            remove { onGPUAccelUseChange -= value; }
        }

        public bool Realtime
        {
            get { return rdRealtime.Checked; }
        }

        public bool UseGPUAcceleration
        {
            // A checked box still reports false while GPU support is switched off.
            get { return ckGPUAccel.Enabled && ckGPUAccel.Checked; }
            set { ckGPUAccel.Checked = value; }
        }

        public bool SupportGPUAcceleration
        {
            get { return ckGPUAccel.Enabled; }
            set { ckGPUAccel.Enabled = value; }
        }

        /// <summary>
        /// Like MaxDisp, ForceScale and KOpt, the setter throws if the value falls outside the
        /// control's Minimum and Maximum.
        /// </summary>
        public float MaxTimestep
        {
            get { return (float)nsMaxDT.Value; }
            set { nsMaxDT.Value = (decimal)value; }
        }

        public float MaxDisp
        {
            get { return (float)nsMaxDisp.Value; }
            set { nsMaxDisp.Value = (decimal)value; }
        }

        public float ForceScale
        {
            get { return (float)nsForceScale.Value; }
            set { nsForceScale.Value = (decimal)value; }
        }

        public bool AutoK
        {
            get { return ckAutoK.Checked; }
            set { ckAutoK.Checked = value; }
        }

        /// <summary>
        /// Value that Auto mode puts back into the K box; it starts at 1 and changes only through
        /// the KOpt setter.
        /// </summary>
        float kOptManual = 1.0f;
        public float KOpt
        {
            get { return (float)nsK.Value; }
            set 
            {
                nsK.Value = (decimal)value;
                // Typing in the K box leaves this unchanged, so after KOpt is set to 0.5 and the
                // box is edited to 2, checking Auto restores 0.5.
                kOptManual = value;
            }
        }

        private void ckGPUAccel_CheckedChanged(object sender, EventArgs e)
        {
            // Raised on every change to the box, including changes made through the
            // UseGPUAcceleration setter.
            if (onGPUAccelUseChange != null)
                onGPUAccelUseChange(this, new EventArgs());
        }

        private void ckAutoK_CheckedChanged(object sender, EventArgs e)
        {
            if (ckAutoK.Checked)
            {
                // Auto resets the box before disabling it, so KOpt then reads the remembered
                // value.
                nsK.Value = (decimal)kOptManual;
                nsK.Enabled = false;
            }
            else
                nsK.Enabled = true;
        }
    }
}
