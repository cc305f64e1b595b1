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

# 016-022 DPOAE: the protocols (factory and user), their schema, the norm data sets and the user
# guide in the suite's settings folder <CommonApplicationData>\Evrovex\Titan Suite\DPOAE\, where
# ProtocolSettingsCollection, TestManager.GetNormData and the user guide read them. A re-install
# puts the factory files back; the user's protocols and guide stay.
dpoae="$data/Evrovex/Titan Suite/DPOAE"
mkdir -p "$dpoae/NormData" "$dpoae/GuideData"
cp "$root"/018_ZALNERODPOAEDataDPSettings/data/FactorySettings.xml "$root"/018_ZALNERODPOAEDataDPSettings/data/DPOAESettings.xsd "$dpoae/"
[ -f "$dpoae/UserSettings.xml" ] || cp "$root/018_ZALNERODPOAEDataDPSettings/data/UserSettings.xml" "$dpoae/"
cp "$root"/017_ZALNERODPOAEDataDPNormData/data/NormData/* "$dpoae/NormData/"
cp "$root/022_ZALNERODPOAEDPUserGuide/data/GuideData/UserGuide.xsd" "$dpoae/GuideData/"
[ -f "$dpoae/GuideData/default.xml" ] || cp "$root/022_ZALNERODPOAEDPUserGuide/data/GuideData/default.xml" "$dpoae/GuideData/"
