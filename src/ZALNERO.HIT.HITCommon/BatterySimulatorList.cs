/*
 * Holds a fixed catalog of simulated battery presets, each pairing a battery type with display
 * text, a voltage and an impedance. The constructor fills the catalog once, in a set order, and
 * marks the standard battery as the fallback. Every lookup scans the list front to back and
 * returns the first entry whose type matches. When nothing matches, each lookup falls back in its
 * own way: 1 for voltage and impedance, an empty string for text, and the standard battery for the
 * whole entry.
 */
using System;
using System.Collections.Generic;

namespace ZALNERO.HIT.HITCommon
{
    /// <summary>
    /// A value type, so each entry returned from a lookup is a copy, and changing its fields does
    /// not change the catalog.
    /// </summary>
    public struct BatterySimulatorType
    {
        public BatterySimulatorTypes Type;
        public double Voltage;
        public double Impedance;
        public string Text;

        /// <summary>
        /// Stores the values exactly as given, with no unit conversion; for the Custom type the
        /// voltage is expected in millivolts.
        /// </summary>
        public BatterySimulatorType(BatterySimulatorTypes type, string text, double voltage, double impedance)
        {
            Type = type;
            Text = text;
            Voltage = voltage;
            Impedance = impedance;
        }

        /// <summary>
        /// Note! Custom type voltage is in millivolts.
        /// </summary>
        public double VoltageInVolts
        {
            // Only Custom is scaled: a Custom Voltage of 1300 reads as 1.3, while a Mercury13
            // Voltage of 1.30 reads unchanged as 1.30.
            get {
                if (Type == BatterySimulatorTypes.Custom) {
                    return Voltage / 1000;
                }
                return Voltage;
            }
            // Writes the raw field without scaling, so on a Custom entry, setting 1.3 and then
            // reading back gives 0.0013.
            set {
                Voltage = value;
            }
        }

        /// <summary>
        /// String conversion yields the resource text rather than the type name.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }

    public class BatterySimulatorList
    {
        /// <summary>
        /// Fallback entry for GetBattery; it is set to the standard battery in the constructor.
        /// </summary>
        private BatterySimulatorType defaultBattery;
        private List<BatterySimulatorType> batteries = new List<BatterySimulatorType>();

        /// <summary>
        /// The order of the Add calls fixes the order of BatteryTypes, with the standard battery
        /// first and NotUsed second; no Custom entry is added.
        /// </summary>
        public BatterySimulatorList()
        {
            // Standard battery
            var type = new BatterySimulatorType(BatterySimulatorTypes.StandardBattery, Properties.Resource.textBatteryStandard, 1.30, 1);
          {
            batteries.Add(type);
            // The same struct value is stored in both places, so the fallback equals the first
            // list entry.
            defaultBattery = type;
          }
            // NotUsed
            type = new BatterySimulatorType(BatterySimulatorTypes.NotUsed, Properties.Resource.textBatteryNotUsed, 0.0, 0.0);
            batteries.Add(type);
            // Mercury 13
            type = new BatterySimulatorType(BatterySimulatorTypes.Mercury13, Properties.Resource.textBatteryMercury13, 1.30, 8);
            batteries.Add(type);
            // Mercury 312
            type = new BatterySimulatorType(BatterySimulatorTypes.Mercury312, Properties.Resource.textBatteryMercury312, 1.30, 8);
            batteries.Add(type);
            // Mercury 401
            type = new BatterySimulatorType(BatterySimulatorTypes.Mercury401, Properties.Resource.textBatteryMercury401, 1.30, 1);
            batteries.Add(type);
            // Mercury 675
            type = new BatterySimulatorType(BatterySimulatorTypes.Mercury675, Properties.Resource.textBatteryMercury675, 1.30, 5);
            batteries.Add(type);
            // Silver 13
            type = new BatterySimulatorType(BatterySimulatorTypes.Silver13, Properties.Resource.textBatterySilver13, 1.5, 8.2);
            batteries.Add(type);
            // Silver 312
            type = new BatterySimulatorType(BatterySimulatorTypes.Silver312, Properties.Resource.textBatterySilver312, 1.5, 10);
            batteries.Add(type);
            // Silver 76
            type = new BatterySimulatorType(BatterySimulatorTypes.Silver76, Properties.Resource.textBatterySilver76, 1.5, 5.1);
            batteries.Add(type);
            // Zinc 10
            type = new BatterySimulatorType(BatterySimulatorTypes.ZincAir10, Properties.Resource.textBatteryZinc10, 1.3, 6.2);
            batteries.Add(type);
            // Zinc 13
            type = new BatterySimulatorType(BatterySimulatorTypes.ZincAir13, Properties.Resource.textBatteryZinc13, 1.3, 6.2);
            batteries.Add(type);
            // Zinc 312
            type = new BatterySimulatorType(BatterySimulatorTypes.ZincAir312, Properties.Resource.textBatteryZinc312, 1.3, 6.2);
            batteries.Add(type);
            // Zinc 5
            type = new BatterySimulatorType(BatterySimulatorTypes.ZincAir5, Properties.Resource.textBatteryZinc5, 1.3, 8.2);
            batteries.Add(type);
            // Zinc 675
            type = new BatterySimulatorType(BatterySimulatorTypes.ZincAir675, Properties.Resource.textBatteryZinc675, 1.3, 3.3);
            batteries.Add(type);
        }

        /// <summary>
        /// Returns the raw Voltage field, not VoltageInVolts; a type not in the catalog yields 1.
        /// </summary>
        public double GetVoltage(BatterySimulatorTypes type)
        {
            foreach (var battery in batteries)
            {
                if (type == battery.Type)
                {
                    return battery.Voltage;
                }
            }
            return 1;
        }
        /// <summary>
        /// A type not in the catalog yields an impedance of 1.
        /// </summary>
        public double GetImpedance(BatterySimulatorTypes type)
        {
            foreach (var battery in batteries)
            {
                if (type == battery.Type)
                {
                    return battery.Impedance;
                }
            }
            return 1;
        }
        /// <summary>
        /// A type not in the catalog yields an empty string.
        /// </summary>
        public string GetText(BatterySimulatorTypes type)
        {
            foreach (var battery in batteries)
            {
                if (type == battery.Type)
                {
                    return battery.Text;
                }
            }
            return "";
        }
        /// <summary>
        /// A type not in the catalog, such as Custom, yields the standard battery instead of an
        /// empty entry.
        /// </summary>
        public BatterySimulatorType GetBattery(BatterySimulatorTypes type)
        {
            foreach (var battery in batteries)
            {
                if (type == battery.Type)
                {
                    return battery;
                }
            }
            return defaultBattery;
        }

        /// <summary>
        /// Exposes the live list itself, not a copy, so additions or removals by callers change
        /// every later lookup.
        /// </summary>
        public List<BatterySimulatorType> BatteryTypes
        {
            get { return batteries; }
        }


    }
}
