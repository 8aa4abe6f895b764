/*
 * Tests the connector through its public members, on a fresh instance for each test because xUnit
 * builds the class anew each time. They check that port values set only the bits of their own
 * group, that screen pixels follow the pin state and colours, and that the PDF page carries the
 * names, pin labels and remarks. They also check that the toolbox attribute writes and removes its
 * registry key, which is recorded here in dictionaries instead of the registry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

using Microsoft.VisualStudio.Shell;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Xunit;


namespace CYNOTEC.Controls.NorbeRix.Tests
{
    public class NorbeRixTests
    {
        private readonly PinGroup _inputs = new PinGroup(3);
        private readonly PinGroup _outputs = new PinGroup(5);
        private readonly NorbeRix _connector = new NorbeRix();

        public NorbeRixTests()
        {
            // Pins 0-3 are bits 0-3 of port 3, pins 10-11 bits 0-1 of port 5, the others are free.
            for (var i = 0; i < 4; ++i)
            {
                this._connector.AssignPin(i, (i + 1).ToString(), "IN" + i, "input " + i, this._inputs, i);
            }
            this._connector.AssignPin(10, "11", "OUT0", this._outputs, 0);
            this._connector.AssignPin(11, "12", "OUT1", this._outputs, 1);
        }

        [Fact]
        public void SetPortSetsEachBitOfItsGroupOnly()
        {
            // Port 5 value 0x3 turns on OUT0 and OUT1 (pins 10 and 11). Pin 20 has no group and is
            // set by hand, so the checks below show SetPort leaves it.
            this._connector.SetPort(5, 0x3);
            this._connector.Pins[20].Active = true;
            // 0x9 is binary 1001, bits 0 and 3, so pins 0 and 3 go on while port 5's pins keep
            // their state.
            this._connector.SetPort(3, 0x9);
            Assert.Equal(new[] { 0, 3, 10, 11, 20 }, this.ActivePins());
            // 0x2 sets only bit 1, so pin 1 goes on and pins 0 and 3 go off, because SetPort also
            // writes the zero bits.
            this._connector.SetPort(3, 0x2);
            Assert.Equal(new[] { 1, 10, 11, 20 }, this.ActivePins());

            this._connector.SetPinsValue(1);
            Assert.All(this._connector.Pins, pin => Assert.True(pin.Active));
            this._connector.SetPinsValue(0);
            Assert.All(this._connector.Pins, pin => Assert.False(pin.Active));
            // Each group is recorded once, in the order it was first assigned, even though four
            // pins share the inputs group.
            Assert.Equal(new[] { this._inputs, this._outputs }, this._connector.PinGroups);
        }

        [Fact]
        public void DrawsEachPinInTheColourOfItsState()
        {
            this._connector.SetPinColors(2, Color.Lime, Color.Blue);
            // Pin 2 has no state set yet, so it shows its inactive colour.
            Assert.Equal(Color.Blue.ToArgb(), this.ColourInPin(2));
            this._connector.SetPort(3, 0x4);
            // 0x4 sets bit 2 of port 3, the bit of pin 2.
            Assert.Equal(Color.Lime.ToArgb(), this.ColourInPin(2));
            this._connector.SetPort(3, 0x0);
            Assert.Equal(Color.Blue.ToArgb(), this.ColourInPin(2));
        }

        [Fact]
        public void WritesNamesPinLabelsAndRemarksIntoThePdf()
        {
            // Keeps any resolver already set, for example by another test, and otherwise installs
            // the fallback before fonts are made.
            PdfSharp.Fonts.GlobalFontSettings.FontResolver = PdfSharp.Fonts.GlobalFontSettings.FontResolver ?? new PdfSharp.Snippets.Font.FailsafeFontResolver();
            this._connector.Designator = "X12";
            this._connector.BoardName = "Relay board";
            this._connector.Remarks = new[] { "First remark", "Second remark" };
            this._connector.SetPinDescription(1, "limit switch");
            var document = new PdfDocument();
            var page = document.AddPage();
            using (var xGraphics = XGraphics.FromPdfPage(page))
            {
                this._connector.DrawPdfConnector(xGraphics, new XRect(0, 0, page.Width.Point, page.Height.Point));
            }
            var stream = new MemoryStream();
            document.Save(stream);
            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(stream.ToArray()))
            {
                // Words are joined with single spaces, so multi-word texts such as "Relay board"
                // can be found as phrases.
                var text = string.Join(" ", pdf.GetPage(1).GetWords().Select(word => word.Text));
                // "2 IN1 limit switch" is pin index 1 with its description replaced above; "12
                // OUT1" is pin 11, assigned without a description.
                foreach (var expected in new[] { "X12", "Relay board", "2 IN1 limit switch", "12 OUT1", "First remark", "Second remark" })
                {
                    Assert.Contains(expected, text);
                }
            }
        }

        [Fact]
        public void RegistersTheAssemblyOnTheToolboxTab()
        {
            // Single fails unless NorbeRix carries exactly one registration attribute.
            var attribute = typeof(NorbeRix).GetCustomAttributes(typeof(RegistrationAttribute), false).Cast<RegistrationAttribute>().Single();
            var context = new RecordingContext();
            var keyName = "ToolboxControlsInstaller\\" + typeof(NorbeRix).Assembly.FullName;

            attribute.Register(context);
            // The default value holds the tab name, and "0" marks the controls as not WPF.
            Assert.Equal("CYNOTEC", context.Keys[keyName][string.Empty]);
            Assert.Equal("0", context.Keys[keyName]["WPFControls"]);
            // Unregister must remove the very key Register made, leaving the recording empty.
            attribute.Unregister(context);
            Assert.Empty(context.Keys);
        }

        private IEnumerable<int> ActivePins()
        {
            // Indexes of active pins in ascending order, so they compare directly with the
            // expected arrays.
            return Enumerable.Range(0, this._connector.Pins.Length).Where(i => this._connector.Pins[i].Active);
        }

        private int ColourInPin(int pinIndex)
        {
            // Renders the whole control into a bitmap of its size, so the pin bounds serve as
            // pixel coordinates.
            using (var bitmap = new Bitmap(this._connector.Width, this._connector.Height))
            {
                this._connector.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                // Below the centre, clear of the pin's number.
                var bounds = this._connector.Pins[pinIndex].BoundsRect;
                // For a 16-pixel pin at 40,60 this reads the pixel at 48,72.
                return bitmap.GetPixel(bounds.X + bounds.Width / 2, bounds.Bottom - 4).ToArgb();
            }
        }

        private class RecordingContext : RegistrationAttribute.RegistrationContext
        {
            /// <summary>
            /// Maps each key name to its values; CreateKey replaces any earlier entry of the same
            /// name.
            /// </summary>
            private readonly Dictionary<string, Dictionary<string, object>> _keys = new Dictionary<string, Dictionary<string, object>>();

            public Dictionary<string, Dictionary<string, object>> Keys
            {
                get
                {
                    return this._keys;
                }
            }

            public override string CodeBase
            {
                get
                {
                    return null;
                }
            }

            public override string ComponentPath
            {
                get
                {
                    return null;
                }
            }

            public override Type ComponentType
            {
                get
                {
                    return typeof(NorbeRix);
                }
            }

            public override string InprocServerPath
            {
                get
                {
                    return null;
                }
            }

            public override TextWriter Log
            {
                get
                {
                    return TextWriter.Null;
                }
            }

            public override RegistrationMethod RegistrationMethod
            {
                get
                {
                    return RegistrationMethod.Default;
                }
            }

            public override string RootFolder
            {
                get
                {
                    return null;
                }
            }

            public override RegistrationAttribute.Key CreateKey(string name)
            {
                var values = new Dictionary<string, object>();
                this._keys[name] = values;
                // The key writes straight into the dictionary stored in Keys, so values set
                // through it show up there.
                return new RecordingKey(values);
            }

            public override string EscapePath(string str)
            {
                return str;
            }

            public override void RemoveKey(string name)
            {
                this._keys.Remove(name);
            }

            /// <summary>
            /// The attribute is not expected to make these calls, so any such call throws and fails
            /// the test.
            /// </summary>
            public override void RemoveKeyIfEmpty(string name)
            {
                throw new NotSupportedException();
            }

            public override void RemoveValue(string keyname, string valuename)
            {
                throw new NotSupportedException();
            }
        }

        private class RecordingKey : RegistrationAttribute.Key
        {
            private readonly Dictionary<string, object> _values;

            public RecordingKey(Dictionary<string, object> values)
            {
                this._values = values;
            }

            public override void Close()
            {
            }

            public override RegistrationAttribute.Key CreateSubkey(string name)
            {
                throw new NotSupportedException();
            }

            public override void SetValue(string valueName, object value)
            {
                this._values[valueName] = value;
            }
        }
    }
}
