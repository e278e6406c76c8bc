#!/usr/bin/env bash
# Starts CUPS with a PDF printer as the default, so Mono can lay out print previews (it needs an installed printer).
set -eu
pgrep -x cupsd >/dev/null || cupsd
sleep 1
lpadmin -p PDF -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd -E
lpadmin -d PDF
