#!/usr/bin/env bash
# Puts the data files that the programs read where the code looks for them (as the product's installer
# would) and sets the registry values the code reads (Mono keeps a registry of its own).
# Run from the repository root after the build: bash install.sh
set -eu
root=$(cd "$(dirname "$0")" && pwd)
data=/usr/share    # Mono's CommonApplicationData
