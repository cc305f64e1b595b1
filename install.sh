#!/usr/bin/env bash
# Puts the data files that the programs read where the code looks for them (as the product's installer
# would) and sets the registry values the code reads (Mono keeps a registry of its own).
# Run from the repository root after the build: bash install.sh
set -eu
root=$(cd "$(dirname "$0")" && pwd)
data=/usr/share    # Mono's CommonApplicationData

# 032 symbol editor: the shipped symbol set (XML, converted to .iasymbin at the first start) and the
# selection file, in the program data folder's Common\Symbols, as SymbolManager reads them. A
# re-install puts the shipped set back (its converted copy is dropped); the user's choice of set stays.
symbols="$data/Evrovex/Common/Symbols"
mkdir -p "$symbols"
for f in "$root"/032_ZenveNoSymbolEditor/data/Symbols/*.iasym; do
    cp "$f" "$symbols/"
    rm -f "$symbols/$(basename "$f" .iasym).iasymbin"
done
[ -f "$symbols/GlobalSelection.xml" ] || cp "$root/032_ZenveNoSymbolEditor/data/Symbols/GlobalSelection.xml" "$symbols/"

# 001-006, 027 ABRIS: the factory protocols, their schema, the electrode positions and the report
# template in the module data folder (the suite's settings path + "ABRIS"), where SettingHolder reads
# them; the intro guidance pictures (blank placeholders) in Common\Images, where GuidanceSettings
# and the intro dialog look. The user's settings file stays.
abris="$data/Evrovex/Titan Suite/ABRIS"
mkdir -p "$abris" "$data/Evrovex/Common/Images"
for f in ABRISFactorySettings.xml ABRISSettings.xsd ABRISElectrodes.xml ReportTemplate.xml; do
    cp "$root/027_ZALNEROABRISABRISTestData/data/$f" "$abris/"
done
cp "$root"/027_ZALNEROABRISABRISTestData/data/Images/* "$data/Evrovex/Common/Images/"
