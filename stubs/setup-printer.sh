#!/usr/bin/env bash
# Stand-in for the shop's Windows printer: a CUPS queue QDELIPRN (the default printer) that takes
# PostScript with A4/B5/Letter paper and discards every job (file:///dev/null). Mono's
# System.Drawing.Printing needs an installed printer with paper sizes even for a print preview; with
# this one the programs print and preview here. Needs cups-daemon and cups-client.
set -e
f=/etc/cups/cups-files.conf
grep -q '^FileDevice Yes' "$f" || echo 'FileDevice Yes' >> "$f"
service cups restart >/dev/null
for i in $(seq 1 30); do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
ppd=$(mktemp)
cat > "$ppd" <<'PPD'
*PPD-Adobe: "4.3"
*FormatVersion: "4.3"
*FileVersion: "1.0"
*LanguageVersion: English
*LanguageEncoding: ISOLatin1
*PCFileName: "QDELIPRN.PPD"
*Manufacturer: "QDELI"
*Product: "(QDELIPRN)"
*ModelName: "QDELI stand-in printer"
*ShortNickName: "QDELI stand-in printer"
*NickName: "QDELI stand-in printer"
*PSVersion: "(3010.000) 0"
*LanguageLevel: "3"
*ColorDevice: True
*DefaultColorSpace: RGB
*cupsFilter: "application/vnd.cups-postscript 0 -"
*cupsFilter: "application/postscript 0 -"
*cupsFilter: "application/pdf 0 -"
*OpenUI *PageSize/Media Size: PickOne
*OrderDependency: 10 AnySetup *PageSize
*DefaultPageSize: A4
*PageSize A4/A4: "<</PageSize[595 842]>>setpagedevice"
*PageSize B5/B5 (JIS): "<</PageSize[516 729]>>setpagedevice"
*PageSize Letter/Letter: "<</PageSize[612 792]>>setpagedevice"
*CloseUI: *PageSize
*OpenUI *PageRegion: PickOne
*OrderDependency: 10 AnySetup *PageRegion
*DefaultPageRegion: A4
*PageRegion A4/A4: "<</PageSize[595 842]>>setpagedevice"
*PageRegion B5/B5 (JIS): "<</PageSize[516 729]>>setpagedevice"
*PageRegion Letter/Letter: "<</PageSize[612 792]>>setpagedevice"
*CloseUI: *PageRegion
*DefaultImageableArea: A4
*ImageableArea A4/A4: "0 0 595 842"
*ImageableArea B5/B5 (JIS): "0 0 516 729"
*ImageableArea Letter/Letter: "0 0 612 792"
*DefaultPaperDimension: A4
*PaperDimension A4/A4: "595 842"
*PaperDimension B5/B5 (JIS): "516 729"
*PaperDimension Letter/Letter: "612 792"
PPD
lpadmin -p QDELIPRN -E -v file:///dev/null -P "$ppd"
rm -f "$ppd"
lpadmin -d QDELIPRN
