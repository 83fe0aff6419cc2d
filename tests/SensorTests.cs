/*
 * Tests sensor discovery and the calibration helpers with a scripted sensor. Covered are the
 * plug-in's sensor list, the 2800 to 16000 K target table, chromaticity and colour temperature
 * from one reading, the choice of fixed gain, and starting a sensor by its type. SensorCalibration
 * and XYZtoCCTConvert turn readings into x, y and kelvin.
 */
using System.Collections.Generic;
using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.Calibration;
using SuperSign_WB.Helper;
using Xunit;

namespace SuperSignWB.Tests
{
    public class SensorTests
    {
        /// <summary>
        /// A sensor that reads back what the test sets.
        /// </summary>
        private class TestSensor : ISensor
        {
            public string Type = "Probe";
            /// <summary>
            /// Defaults are the D65 white point tristimulus values, so a reading gives x 0.3127, y
            /// 0.3290 and about 6500 K.
            /// </summary>
            public float X = 95.047f, Y = 100f, Z = 108.883f;
            public bool Works = true, Started;

            public string GetSensorType() { return Type; }
            public bool Initialize() { Started = true; return Works; }
            public void Release() { Started = false; }
            public bool Measure(out float x, out float y, out float z)
            {
                // With Works false every output is zero and Measure returns false, which is the
                // failing-sensor case.
                x = Works ? X : 0; y = Works ? Y : 0; z = Works ? Z : 0;
                return Works;
            }
        }

        [Fact]
        public void SensorPlugInListsTheSensorsOfThePlugInFolder()
        {
            // Built as TabSensorMenu sends it: the list's name travels as the feature.
            var request = new CommonEventArgs { EventTarget = EventTarget.Target_Sensor, CommandType = EventCommandType.CMD_GetValue, Feature = SensorControlCommand.GET_SENSOR_LIST, Destination = EventModule.MD_Sensor_Manager };
            PlugInHost.Request(PlugInHost.Load(EventModule.MD_Sensor_Manager), request);

            ISensor sensor = Assert.Single((List<ISensor>)request.Result);
            // The menus show the fourth part of the type name and find the sensor by it.
            Assert.Equal(sensor.GetSensorType(), sensor.ToString().Split('.')[3]);
            Assert.True(sensor.Initialize());
            float x, y;
            Assert.True(SensorCalibration.GetCurrentXYCoord(sensor, out x, out y));
        }

        [Fact]
        public void TargetsRunFrom2800To16000KelvinIn100KelvinSteps()
        {
            foreach (int index in new[] { 0, 37, 132 })
            {
                float x, y;
                SensorCalibration.MakeTargetXYCoord(index, out x, out y);
                // The target x, y is turned back into XYZ with Y = 1: X = x / y, Z = (1 - x - y) /
                // y. Index 37 should give 2800 + 3700 = 6500 K, within 100 K either way.
                int kelvin = XYZtoCCTConvert.XYZtoCorColorTemp(x / y, 1, (1 - x - y) / y);
                Assert.InRange(kelvin, 2800 + 100 * index - 100, 2800 + 100 * index + 100);
            }
            float tx, ty;
            // Index 132 is 16000 K; 133 lies past the table's end and throws.
            Assert.Throws<System.IndexOutOfRangeException>(() => SensorCalibration.MakeTargetXYCoord(133, out tx, out ty));
        }

        [Fact]
        public void CurrentCoordinatesComeFromOneReading()
        {
            var sensor = new TestSensor();
            float x, y;
            int kelvin;
            Assert.True(SensorCalibration.GetCurrentXYCoord(sensor, out x, out y, out kelvin));
            // x = 95.047 / (95.047 + 100 + 108.883) = 0.3127 to four places.
            Assert.Equal(0.3127, x, 4);
            Assert.Equal(0.3290, y, 4);
            Assert.InRange(kelvin, 6450, 6550);

            sensor.Works = false;
            // A failed reading returns false with the coordinates and the temperature left at
            // zero.
            Assert.False(SensorCalibration.GetCurrentXYCoord(sensor, out x, out y, out kelvin));
            Assert.Equal(0, x);
            Assert.Equal(0, kelvin);
        }

        [Fact]
        public void FixedGainIsChosenOnlyFromAReading()
        {
            var sensor = new TestSensor();
            string fixedGain;
            float tx, ty, cx, cy;
            // D65 white lies below the 2800 K target in both x and y, most in x.
            Assert.True(SensorCalibration.MakeFixedGain(sensor, 0, out fixedGain, out tx, out ty, out cx, out cy));
            Assert.Equal(StringTable.GREENGAIN, fixedGain);

            sensor.Works = false;
            // Without a reading there is no gain choice, so MakeFixedGain returns false.
            Assert.False(SensorCalibration.MakeFixedGain(sensor, 0, out fixedGain, out tx, out ty, out cx, out cy));
        }

        [Fact]
        public void SensorIsStartedAndFoundByItsType()
        {
            var chosen = new TestSensor { Type = "Chosen" };
            // other starts as running; after InitializeSensor it is stopped, so starting the
            // chosen sensor releases the other.
            var other = new TestSensor { Started = true };
            var sensors = new List<ISensor> { other, chosen };

            Assert.True(SensorCalibration.InitializeSensor("Chosen", sensors));
            Assert.True(chosen.Started);
            Assert.False(other.Started);
            Assert.Same(chosen, SensorCalibration.FindSensor("Chosen", sensors));

            Assert.False(SensorCalibration.InitializeSensor("Unknown", sensors));
            Assert.Null(SensorCalibration.FindSensor("Unknown", sensors));
            chosen.Works = false;
            // A sensor found by its type whose Initialize fails makes InitializeSensor fail too.
            Assert.False(SensorCalibration.InitializeSensor("Chosen", sensors));
        }

        [Fact]
        public void ColourTemperatureOfWhiteAndOfNothing()
        {
            Assert.InRange(XYZtoCCTConvert.XYZtoCorColorTemp(95.047, 100, 108.883), 6450, 6550);
            // These are illuminant A values, about 2856 K; XYZ of all zeros gives -1 rather than a
            // temperature.
            Assert.InRange(XYZtoCCTConvert.XYZtoCorColorTemp(109.85, 100, 35.585), 2800, 2900);
            Assert.Equal(-1, XYZtoCCTConvert.XYZtoCorColorTemp(0, 0, 0));
        }
    }
}
