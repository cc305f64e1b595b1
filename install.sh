#!/usr/bin/env bash
# Puts the data files that the programs read where the code looks for them (as the product's installer
# would) and sets the registry values the code reads (Mono keeps a registry of its own).
# Run from the repository root after the build: bash install.sh
set -eu
root=$(cd "$(dirname "$0")" && pwd)
data=/usr/share    # Mono's CommonApplicationData

# Symbol editor: the shipped symbol set (XML, converted to .iasymbin at the first start) and the
# selection file, in the program data folder's Common\Symbols, as SymbolManager reads them. A
# re-install puts the shipped set back (its converted copy is dropped); the user's choice of set stays.
symbols="$data/Evrovex/Common/Symbols"
mkdir -p "$symbols"
for f in "$root"/data/ZenveNo.SymbolEditor/Symbols/*.iasym; do
    cp "$f" "$symbols/"
    rm -f "$symbols/$(basename "$f" .iasym).iasymbin"
done
[ -f "$symbols/GlobalSelection.xml" ] || cp "$root/data/ZenveNo.SymbolEditor/Symbols/GlobalSelection.xml" "$symbols/"

# DPOAE: the protocols (factory and user), their schema, the norm data sets and the user
# guide in the suite's settings folder <CommonApplicationData>\Evrovex\Titan Suite\DPOAE\, where
# ProtocolSettingsCollection, TestManager.GetNormData and the user guide read them. A re-install
# puts the factory files back; the user's protocols and guide stay.
dpoae="$data/Evrovex/Titan Suite/DPOAE"
mkdir -p "$dpoae/NormData" "$dpoae/GuideData"
cp "$root"/data/ZALNERO.DPOAE.Data.DPSettings/FactorySettings.xml "$root"/data/ZALNERO.DPOAE.Data.DPSettings/DPOAESettings.xsd "$dpoae/"
[ -f "$dpoae/UserSettings.xml" ] || cp "$root/data/ZALNERO.DPOAE.Data.DPSettings/UserSettings.xml" "$dpoae/"
cp "$root"/data/ZALNERO.DPOAE.Data.DPNormData/NormData/* "$dpoae/NormData/"
cp "$root/data/ZALNERO.DPOAE.DPUserGuide/GuideData/UserGuide.xsd" "$dpoae/GuideData/"
[ -f "$dpoae/GuideData/default.xml" ] || cp "$root/data/ZALNERO.DPOAE.DPUserGuide/GuideData/default.xml" "$dpoae/GuideData/"

# Device layer: the simulated hardware's recordings, where its simulations read them under the
# program data folder's Titan Suite: the DPOAE simulation's noise spectra (DPOAE\Simulation) and
# the ABRIS simulation's replays (ABRIS: probe and electrode monitor, pass and fail tests).
titan="$data/Evrovex/Titan Suite"
mkdir -p "$titan/DPOAE/Simulation" "$titan/ABRIS"
cp "$root"/data/ZALNERO.Titan.Common/DPOAE/Simulation/RawSimData.txt "$titan/DPOAE/Simulation/"
cp "$root"/data/ZALNERO.Titan.Common/ABRIS/*.dem "$titan/ABRIS/"

# Print wizard: the template schema and the special templates into the program data folder's
# Print Wizard\Templates, as the installer's copy step (PostProcessor) does it: every shipped file
# but User.xml, and only while no schema is there yet. The user's templates file (User.xml) is put
# there empty when there is none, and a re-install leaves it alone.
templates="$data/Evrovex/Print Wizard/Templates"
mkdir -p "$templates"
if [ ! -f "$templates/Templates.xsd" ]; then
    for f in "$root"/data/PrintWizard/Templates/*; do
        [ "$(basename "$f" | tr '[:upper:]' '[:lower:]')" = "user.xml" ] || cp "$f" "$templates/"
    done
fi
[ -f "$templates/User.xml" ] || cp "$root/data/PrintWizard/Templates/User.xml" "$templates/"

# ABRIS: the factory protocols, their schema, the electrode positions and the report
# template in the module data folder (the suite's settings path + "ABRIS"), where SettingHolder reads
# them; the intro guidance pictures (blank placeholders) in Common\Images, where GuidanceSettings
# and the intro dialog look. The user's settings file stays.
abris="$data/Evrovex/Titan Suite/ABRIS"
mkdir -p "$abris" "$data/Evrovex/Common/Images"
for f in ABRISFactorySettings.xml ABRISSettings.xsd ABRISElectrodes.xml ReportTemplate.xml; do
    cp "$root/data/ZALNERO.ABRIS.ABRISTestData/$f" "$abris/"
done
cp "$root"/data/ZALNERO.ABRIS.ABRISTestData/Images/* "$data/Evrovex/Common/Images/"

# TEOAE: the factory protocols and the report template in the module data folder (the
# suite's settings path + "TEOAE"), where SettingHolder reads them; the norm data sets and their
# schema in its NormData folder (TestManager); the user guide pictures (blank placeholders) in
# Common\Images (UserGuideData). A re-install puts the factory files back; the user's settings stay.
teoae="$data/Evrovex/Titan Suite/TEOAE"
mkdir -p "$teoae/NormData" "$data/Evrovex/Common/Images"
cp "$root"/data/ZALNERO.TEOAE.TETestData/TEOAEFactorySettings.xml "$root"/data/ZALNERO.TEOAE.TETestData/ReportTemplate.xml "$teoae/"
[ -f "$teoae/TEOAEUserSettings.xml" ] || cp "$root/data/ZALNERO.TEOAE.TETestData/TEOAEUserSettings.xml" "$teoae/"
cp "$root"/data/ZALNERO.TEOAE.TELogic/NormData/* "$teoae/NormData/"
for f in "$root"/data/ZALNERO.TEOAE.TETestData/Images/*; do
    [ -f "$data/Evrovex/Common/Images/$(basename "$f")" ] || cp "$f" "$data/Evrovex/Common/Images/"
done

# AUD: the user settings file (GeneralSettings reads <settings path>\AUD\UserSettings.xml;
# the suite's settings path is the program data folder's Titan Suite). It starts empty: the settings
# fill in their defaults and the shortcut keys on the first load. A re-install leaves the user's file.
aud="$data/Evrovex/Titan Suite/AUD"
mkdir -p "$aud"
[ -f "$aud/UserSettings.xml" ] || cp "$root/data/ZALNERO.AUD.SettingsData/UserSettings.xml" "$aud/"

# HIT: the factory protocols, the settings schema and the session schema in the module data
# folder (the install path given to MainData + "Hit"), where MainData and GeneralSettings read them;
# the user's settings file is put there when there is none, and a re-install leaves it alone.
hit="$data/Evrovex/Titan Suite/Hit"
mkdir -p "$hit"
cp "$root/data/ZALNERO.HIT.TestData/FactorySettings.xml" "$root/data/ZALNERO.HIT.TestData/HITData.xsd" "$hit/"
cp "$root/data/ZALNERO.HIT.SettingsData/HITSettings.xsd" "$hit/"
[ -f "$hit/UserSettings.xml" ] || cp "$root/data/ZALNERO.HIT.SettingsData/UserSettings.xml" "$hit/"

# REM: the factory settings (with the factory protocol and speech map overlays) and the
# settings schema in the module data folder (the install path given to MainData + "Rem"), where
# GeneralSettings reads them; the user's settings file is put there when there is none, and a
# re-install leaves it alone.
rem="$data/Evrovex/Titan Suite/Rem"
mkdir -p "$rem"
cp "$root/data/ZALNERO.REM.SettingsData/FactorySettings.xml" "$root/data/ZALNERO.REM.SettingsData/REMSettings.xsd" "$rem/"
[ -f "$rem/UserSettings.xml" ] || cp "$root/data/ZALNERO.REM.SettingsData/UserSettings.xml" "$rem/"
# Impedance: the factory protocols in the module data folder (ProtocolSettingsHolder reads
# <settings path>\Impedance\ImpFactorySettings.xml; the user's protocols go beside it when saved).
imp="$data/Evrovex/Titan Suite/Impedance"
mkdir -p "$imp"
cp "$root/data/ZALNERO.Titan.Suite.Impedance/ImpFactorySettings.xml" "$imp/"
# Suite: its data folder <CommonApplicationData>\Evrovex\Titan Suite\ (settings,
# client database, regional settings, which the suite writes itself) with the instructions for use in
# doc\ (placeholder documents), where MainLogic.ShowInstructions looks; and the registry values the
# suite reads under HKEY_LOCAL_MACHINE\SOFTWARE\ZALNERO\Titan Suite, set in Mono's registry by a tiny
# C# program: InstallPath (the program's folder; the impedance module takes it from the configuration,
# and the older host's loader finds TitanMiaDatabase.dll there) and InstallVersion (named in crash
# reports).
suite="$data/Evrovex/Titan Suite"
mkdir -p "$suite/doc"
cp "$root"/data/ZALNERO.Titan.Suite.Logic/doc/*.pdf "$suite/doc/"
reg=$(mktemp -d)
cat > "$reg/SetRegistry.cs" <<'CS'
using Microsoft.Win32;

// SetRegistry.exe <key below HKEY_LOCAL_MACHINE> <name> <value> [<name> <value> ...]
class SetRegistry
{
    static void Main(string[] args)
    {
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(args[0]))
            for (int i = 1; i + 1 < args.Length; i += 2)
                key.SetValue(args[i], args[i + 1]);
    }
}
CS
mcs -out:"$reg/SetRegistry.exe" "$reg/SetRegistry.cs" >/dev/null
mono "$reg/SetRegistry.exe" 'SOFTWARE\ZALNERO\Titan Suite' \
    InstallPath "$root/projects/TitanSuite/bin/Debug/net48/" InstallVersion 3.3.0.0
rm -rf "$reg"
