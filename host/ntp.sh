#!/usr/bin/env bash
# Starts Debian's chrony as this machine's NTP server on loopback (host/chrony.conf), unless one
# already answers there. FetchTime asks it through TIME_SERVER.
here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
if ! grep -q ':007B ' /proc/net/udp 2>/dev/null; then
	command -v chronyd >/dev/null || { echo "chrony is not installed (apt-get install chrony)" >&2; exit 1; }
	chronyd -x -f "$here/chrony.conf" || exit 1
	sleep 0.5
fi
