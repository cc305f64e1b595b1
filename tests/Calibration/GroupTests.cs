/*
 * Tests that drive the calibration program's group pages on simulated hardware, using the helpers
 * of CalibrationProgram, which are imported statically so Get, Call, AnswerMessageBox, WaitFor and
 * Data read unqualified. Most facts set the program data aside with Data(), start the program,
 * connect the simulated hardware, check the page buttons of a group, and show its pages with
 * Show<T>. They read and set the pages' private fields by reflection and call their click handlers
 * directly instead of clicking. A few facts test a single control or page without starting the
 * program at all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZALNERO.Titan.CalibrationTitan.General;
using ZALNERO.Titan.CalibrationTitan.Miscellaneous;
using ZALNERO.Titan.CalibrationTitan.Test;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.Common;
using TransducerType = ZenveNo.GeneralHardware.Common.TransducerType;
using ZenveNo.GeneralHardware.Common.Calibration;
using ZenveNo.GeneralHardware.HardwareCalibration;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using ZenveNo.Logic.Tools;
using ZenveNo.UI.CalibrationUi;
using ZenveNo.UI.CalibrationUi.Hardware;
using ZenveNo.UI.CalibrationUi.Impedance;
using static Tests.Calibration.CalibrationProgram;

namespace Tests.Calibration
{
    /// <summary>
    /// The pages of the program's groups, shown from their buttons on the simulated hardware.
    /// </summary>
    public class GroupTests
    {
        /// <summary>
        /// Moves an adjuster one step with a click on its arrows, up unless it is at the top of its
        /// range.
        /// </summary>
        private static void StepUp(object page, string adjuster)
        {
            var control = Get<AdjustControl>(page, adjuster);
            var slider = Get<ZenveNo.UI.Slider>(control, "sliderAdjust");
            var bar = Get<ScrollBar>(control, "vScrollBar");
            // The arrows sit at the ends of the vertical scroll bar: y = 2 hits the top arrow and
            // y = Height - 2 the bottom one, with x at the bar's middle; e.g. on a 100 px bar, a
            // slider below its maximum is clicked at y = 2 and one at its maximum at y = 98, so a
            // step is taken either way.
            var arrow = new MouseEventArgs(MouseButtons.Left, 1, bar.Width / 2, slider.Value < slider.Maximum ? 2 : bar.Height - 2, 0);
            // OnMouseDown and OnMouseUp are protected, so Call reaches them by reflection, walking
            // base types; sending both with the same arguments makes one full click at one point.
            Call(bar, "OnMouseDown", arrow);
            Call(bar, "OnMouseUp", arrow);
        }

        private static bool Changed(CalibrationProgram program)
        {
            // The caption gains an asterisk after "Calibration" when values have changed, which is
            // the only sign these tests read; a caption without it gives false.
            return program.Form.Text.StartsWith("Calibration* - ");
        }

        [Fact]
        public void AnAdjusterReportsEachChangeOnce()
        {
            using (var control = new AdjustControl())
            {
                int changes = 0;
                control.ValueChanged += (s, e) => changes++;
                // The handler counts raised events, so a count of 2 here would mean the single
                // assignment was reported twice.
                control.Value = 30;
                Assert.Equal(1, changes);
            }
        }

        [Fact]
        public void TheFirstSpectrumIsShownOnTheGraph()
        {
            using (var graph = new ZenveNo.UI.CalibrationUi.Graph())
            {
                // Three points are set up first; the X values become 0, 100, 200 and the Y values
                // 10, 11, 12, and the private curve must carry those Y values in the same order.
                Call(graph, "ClearFixedData", 3);
                for (int i = 0; i < 3; i++)
                {
                    Call(graph, "SetXPoint", i, i * 100.0);
                    Call(graph, "SetYPoint", i, 10.0 + i);
                }
                Assert.Equal(new[] { 10.0, 11.0, 12.0 }, Get<ZenveNo.IaGraph.LineCurve>(graph, "curve").DataList.Select(p => p.Y));
            }
        }

        /// <summary>
        /// A keyboard whose calibration fails, as on a lost connection.
        /// </summary>
        private class FailingKeyboard : ZenveNo.GeneralHardware.Audiometer.IAudiometerKeyboard
        {
            /// <summary>
            /// The empty add and remove accept a page's handlers and keep none, so no key event is
            /// ever raised.
            /// </summary>
            public event ZenveNo.GeneralHardware.Audiometer.KeyChangeEvent KeyDown { add { } remove { } }

            public event ZenveNo.GeneralHardware.Audiometer.KeyChangeEvent KeyUp { add { } remove { } }

            public void Calibrate()
            {
                // The message is matched later in the text of the message box the page shows.
                throw new IOException("The keyboard does not answer.");
            }
        }

        [Fact]
        public void AFailedKeyboardCalibrationIsShown()
        {
            using (var page = new ZenveNo.UI.CalibrationUi.Test.PatientResponseKeyboardTest())
            {
                // The page's private keyboard is replaced before any click, so its calibrate
                // handler reaches the failing keyboard.
                typeof(ZenveNo.UI.CalibrationUi.Test.PatientResponseKeyboardTest)
                    .GetField("keyboard", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .SetValue(page, new FailingKeyboard());
                var shown = new List<string>();
                // The answering timer is set up before the handler runs, because the modal box
                // blocks Call until it is closed; shown collects the caption and text of each box
                // answered.
                using (AnswerMessageBox("OK", shown))
                    Call(page, "buttonCalibrate_Click", null, EventArgs.Empty);
                // Exactly one box appears, and it carries the exception's message.
                Assert.Single(shown);
                Assert.Contains("The keyboard does not answer.", shown[0]);
            }
        }

        [Fact]
        public void HardwareGroupCalibratesTheOutputs()
        {
            // The data folder is set aside for the program's whole life; the using order disposes
            // the program first, then restores the data.
            using (Data())
            using (var program = new CalibrationProgram())
            {
                program.ConnectSimulatedHardware();
                // After connecting, the Hardware group offers the Output page only.
                Assert.Equal(new[] { "Output" }, program.Group("Hardware"));

                var page = program.Show<OutputCalibrationSimple>();
                // The page's measurement is read from its private field so the hardware side can
                // be checked next to the controls.
                var output = Get<IOutputCalibration>(page, "measurement");
                Assert.True(output.Running);
                Assert.Equal(new[] { "Channel 1", "Channel 2" }, Get<ComboBox>(page, "comboBoxOutput").Items.Cast<string>());
                // The instructions name the test points of the chosen channel; channel 1 shows
                // TP4/MP2.
                Assert.Contains("TP4/MP2.", Get<InstructionsControl>(page, "instructionsControl").Text);

                // At 0 dB the offset is adjusted, at -60 dB the gain.
                StepUp(page, "adjustControlOffset");
                // One step on the offset adjuster shows up as 3701 on the measurement, so the
                // adjuster writes through to the output calibration.
                Assert.Equal(3701, output.Offset);
                // Choosing -60 dB sets the level to -60 and switches adjusting from the offset to
                // the gain.
                Get<RadioButton>(page, "radioButton60db").Checked = true;
                Assert.Equal(-60, output.Level);
                Assert.True(Get<AdjustControl>(page, "adjustControlGain").Enabled);
                Assert.False(Get<AdjustControl>(page, "adjustControlOffset").Enabled);

                // Index 1 is the second entry, "Channel 2", which the measurement holds as channel
                // 1; the instructions move to TP5/MP9.
                Get<ComboBox>(page, "comboBoxOutput").SelectedIndex = 1;
                Assert.Equal(1, output.Channel);
                Assert.Contains("TP5/MP9.", Get<InstructionsControl>(page, "instructionsControl").Text);
                Assert.True(Changed(program));
            }
        }

        [Fact]
        public void GeneralGroupSetsUpTransducersAndCableAndCalibratesTheClickMonitor()
        {
            using (Data())
            {
                // Two programs run one after the other in the same data scope, the first in normal
                // mode and the second in service mode.
                using (var program = new CalibrationProgram())
                {
                    program.ConnectSimulatedHardware();
                    Assert.Equal(new[] { "Transducer Setup", "Click Monitor Calibration" }, program.Group("General"));

                    var setupPage = program.Show<TransducerSetup>();
                    // The setup interface is fetched from the form's hardware so that programmed
                    // values can be read back from the device side.
                    var calibrationSetup = Get<IGeneralHardware>(program.Form, "hardware").GetInterface<ICalibrationSetup>();
                    // The probe is chosen in service mode only.
                    Assert.False(Get<ComboBox>(setupPage, "comboBoxProbe").Enabled);
                    // The combo box holds EnumWrapper items, so the item is cast to the wrapper
                    // and then converted to the enum.
                    Assert.Equal(TransducerType.Probe, (TransducerType)(EnumWrapper<TransducerType>)Get<ComboBox>(setupPage, "comboBoxProbe").SelectedItem);
                    Assert.Equal(TransducerType.TDH39, (TransducerType)(EnumWrapper<TransducerType>)Get<ComboBox>(setupPage, "comboBoxContra").SelectedItem);

                    // The bone cable becomes a headset cable.
                    var cable = Get<ComboBox>(setupPage, "comboBoxCableType");
                    Assert.True(cable.Visible);
                    // SelectedItem looks the value up with Equals, so a fresh wrapper selects the
                    // listed item only if the wrappers compare by value.
                    cable.SelectedItem = new EnumWrapper<CableType>(CableType.Headset);
                    // Programming the cable asks for confirmation, which is answered with Yes
                    // before the call opens it.
                    AnswerMessageBox("Yes");
                    Call(setupPage, "buttonProgramCableType_Click", null, EventArgs.Empty);
                    Assert.Equal(CableType.Headset, calibrationSetup.CableType);
                    // With a headset cable the contra phone is locked and the stereo headset can
                    // be chosen.
                    Assert.False(Get<ComboBox>(setupPage, "comboBoxContra").Enabled);
                    Assert.True(Get<ComboBox>(setupPage, "comboBoxStereoHeadset").Enabled);
                    // The device's report of its parts reaches the program's status line.
                    Assert.Equal("Probe: IPSI", Get<Label>(program.Form, "labelProbe").Text);

                    // The click monitor: the click signal's level is adjusted and its gain calculated.
                    var click = program.Show<ClickMonitorCalibration>();
                    Assert.True(click.Enabled);
                    // Picking the second signal turns on the gain calculation.
                    Get<ComboBox>(click, "comboBoxSignal").SelectedIndex = 1;
                    Assert.True(Get<Button>(click, "buttonCalculateGain").Enabled);
                    StepUp(click, "adjustControlDamping");
                    Assert.True(Changed(program));
                    Call(click, "buttonCalculateGain_Click", null, EventArgs.Empty);
                    Assert.StartsWith("Stored microphone gain:", Get<Label>(click, "labelStoredMic").Text);
                }

                // The constructor sets MainForm.ServiceMode before building the form, which here
                // unlocks the probe choice.
                using (var program = new CalibrationProgram(serviceMode: true))
                {
                    program.ConnectSimulatedHardware();
                    Assert.True(Get<ComboBox>(program.Show<TransducerSetup>(), "comboBoxProbe").Enabled);
                }
            }
        }

        [Fact]
        public void ImpedanceGroupCalibratesTransducersProbePressureVolumeAndWideBand()
        {
            using (Data())
            using (var program = new CalibrationProgram())
            {
                program.ConnectSimulatedHardware();
                Assert.Equal(new[] { "Transducer Calibration", "Probe Tone Speaker", "Pressure", "Volume", "Wide Band" }, program.Group("Impedance"));

                // Transducer output: the probe and the contra phone, each signal adjusted.
                var transducers = program.Show<ZenveNo.UI.CalibrationUi.Impedance.TransducerCalibration>();
                // The message names the failing assertion among the many in this fact.
                Assert.True(transducers.Enabled, "transducers");
                Assert.Equal(2, Get<ComboBox>(transducers, "comboBoxOutput").Items.Count);
                Assert.NotEmpty(Get<ComboBox>(transducers, "comboBoxSignal").Items);
                StepUp(transducers, "adjustControlDamping");
                Assert.True(Changed(program), "changed");

                // Probe tone speaker and microphone: the level is adjusted at each frequency and the
                // microphone gain calculated.
                var probe = program.Show<ProbeSpeakerCalibration>();
                Assert.True(probe.Enabled, "probe");
                Assert.Equal(6, Get<ComboBox>(probe, "comboBoxFrequency").Items.Count);
                StepUp(probe, "adjustControlAdjust");
                // The meter is set to 10 first, so that reading 0 proves the gain calculation
                // wrote its result.
                Get<MeterControl>(probe, "meterControlGain").Value = 10;
                Call(probe, "buttonCalculateGain_Click", null, EventArgs.Empty);
                // WaitFor keeps the message loop running for up to 10 seconds, because the result
                // arrives through it rather than during the click handler.
                Assert.True(WaitFor(() => Get<MeterControl>(probe, "meterControlGain").Value == 0), "gain shown");

                // Pressure: every sensor is read; the simulated sensors read 0, outside the window.
                var pressure = program.Show<PressureCalibration>();
                Get<ComboBox>(pressure, "comboBoxSensor").SelectedItem = new EnumWrapper<SensorType>(SensorType.AllSensors);
                Call(pressure, "buttonCalibrate_Click", null, EventArgs.Empty);
                // DoEvents lets results that were posted to the message loop reach the labels
                // before they are read.
                Application.DoEvents();
                // One line per sensor, three in all; empty lines are dropped before counting.
                Assert.Equal(3, Get<Label>(pressure, "labelResult").Text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Length);
                Assert.StartsWith("Pressure not confirmed", Get<Label>(pressure, "labelStatus").Text);

                // Volume: the cavity is measured and the next frequency chosen.
                var volume = program.Show<VolumeCalibration>();
                Call(volume, "buttonCalibrate_Click", null, EventArgs.Empty);
                Application.DoEvents();
                Assert.Equal("Measured volume: 0.00 ml", Get<Label>(volume, "labelVolume").Text);
                // After the measurement the selection moves on to index 1.
                Assert.Equal(1, Get<ComboBox>(volume, "comboBoxFrequency").SelectedIndex);

                // Wide band: the long tube is measured first.
                var wideBand = program.Show<WideBandCalibration>();
                Call(wideBand, "buttonMeasure_Click", null, EventArgs.Empty);
                // Exactly one message is listed at the start of the wide band measurement.
                Assert.Equal("Measuring the long tube...", Get<ListBox>(wideBand, "listBoxMessages").Items.Cast<string>().Single());
                Assert.True(Get<IWideBandCalibration>(wideBand, "measurement").Running, "wide band running");
            }
        }

        [Fact]
        public void DpoaeAbrisAndTeoaeTransducersAreCalibrated()
        {
            using (Data())
            using (var program = new CalibrationProgram())
            {
                program.ConnectSimulatedHardware();
                Assert.Equal(new[] { "Transducer Calibration" }, program.Group("DPOAE"));
                Assert.Equal(new[] { "Transducer Calibration" }, program.Group("Abris"));
                Assert.Equal(new[] { "TEOAE Calibration" }, program.Group("TEOAE"));

                var dpoae = program.Show<ZenveNo.UI.CalibrationUi.Dpoae.TransducerCalibration>();
                Assert.True(dpoae.Enabled, "dpoae");
                Assert.Equal(2, Get<ComboBox>(dpoae, "comboBoxOutput").Items.Count);
                StepUp(dpoae, "adjustControlDamping");

                // ABRIS calibrates with the ABR shoulder box only: with the interface box the page is
                // off, with an ABR box plugged it offers the box's outputs.
                var abris = program.Show<ZenveNo.UI.CalibrationUi.Abris.TransducerCalibration>();
                // The simulated hardware starts with the interface box, so the ABRIS page is off.
                Assert.False(abris.Enabled, "abris with interface box");
                Get<IGeneralHardware>(program.Form, "hardware").GetInterface<IProbeShoulderBoxStatus>().ProgramShoulderBoxStatus(ShoulderBoxStatus.Abr);
                // Showing another page first makes the return to the ABRIS page a real change of
                // its radio button, so the page is shown again with the ABR box status.
                program.Show<ZenveNo.UI.CalibrationUi.TEOAE.TeoaeCalibration>();
                abris = program.Show<ZenveNo.UI.CalibrationUi.Abris.TransducerCalibration>();
                Assert.True(abris.Enabled, "abris with ABR box");
                Assert.NotEmpty(Get<ComboBox>(abris, "comboBoxOutput").Items);
                StepUp(abris, "adjustControlDamping");

                var teoae = program.Show<ZenveNo.UI.CalibrationUi.TEOAE.TeoaeCalibration>();
                Assert.True(teoae.Enabled, "teoae");
                Assert.NotEmpty(Get<ComboBox>(teoae, "comboBoxSignal").Items);
                StepUp(teoae, "adjustControlDamping");
                Assert.True(Changed(program), "changed");
            }
        }

        [Fact]
        public void TestGroupRunsPressureLedVolumePuretoneAndElectrodeTests()
        {
            using (Data())
            using (var program = new CalibrationProgram())
            {
                program.ConnectSimulatedHardware();
                Assert.Equal(new[] { "Pressure Test", "Diode", "Volume Test", "Puretone Test", "Electrode Imp. Test" }, program.Group("Test"));

                var pressure = program.Show<PressureTest2>();
                var pump = Get<IPressureTest>(pressure, "measurement");
                Assert.True(pump.Running, "pump");
                // The target is only passed on to the pump by the set button, so the value is
                // checked after the click.
                Get<AdjustControl>(pressure, "adjustControlTarget").Value = 200;
                Call(pressure, "buttonSetTarget_Click", null, EventArgs.Empty);
                Assert.Equal(200, pump.DesiredPressure);

                var diode = program.Show<ZenveNo.UI.CalibrationUi.Test.ColoredDiodeTest>();
                var colors = Get<ComboBox>(diode, "comboBoxColor");
                Assert.Equal("Black", colors.Items[0].ToString());
                colors.SelectedIndex = 1;
                Assert.Equal("Green", colors.SelectedItem.ToString());

                var volume = program.Show<VolumeTest>();
                var volumeTest = Get<IVolumeTest>(volume, "measurement");
                Assert.Equal(226, volumeTest.Frequency);
                // The items are boxed ints, so selecting 1000 finds the listed 1000 by Equals and
                // passes it on to the measurement.
                Get<ComboBox>(volume, "comboBoxFrequency").SelectedItem = 1000;
                Assert.Equal(1000, volumeTest.Frequency);

                var puretone = program.Show<PuretoneTest>();
                // One click starts the tone, and the button then offers to turn it off.
                Call(puretone, "buttonOnOff_Click", null, EventArgs.Empty);
                Assert.Equal("Turn off", Get<Button>(puretone, "buttonOnOff").Text);

                var electrodes = program.Show<ElectrodeImpedanceTest>();
                Assert.True(Get<ZenveNo.GeneralHardware.ABRIS.Calibration.IElectrodeImpedanceTest>(electrodes, "measurement").Running, "electrodes");
                // The first electrode reads 0 on the simulated hardware.
                Assert.Equal("Electrode 1: 0", Get<Label>(electrodes, "label1").Text);
            }
        }

        [Fact]
        public void ElectrodeTestStopsWhileTheShoulderBoxIsOff()
        {
            using (Data())
            using (var program = new CalibrationProgram())
            {
                program.ConnectSimulatedHardware();
                var page = program.Show<ElectrodeImpedanceTest>();
                var electrodes = Get<ZenveNo.GeneralHardware.ABRIS.Calibration.IElectrodeImpedanceTest>(page, "measurement");

                // The private handler is called with true and false, which stops the electrode
                // measurement and turns the page off.
                Call(page, "Setup_ProbeShoulderBoxStatusChanged", true, false);
                Assert.False(electrodes.Running, "stopped");
                Assert.False(page.Enabled, "disabled");

                // Calling it with true and true starts the measurement again and turns the page
                // back on.
                Call(page, "Setup_ProbeShoulderBoxStatusChanged", true, true);
                Assert.True(electrodes.Running, "started again");
                Assert.True(page.Enabled, "enabled again");
            }
        }
    }
}
