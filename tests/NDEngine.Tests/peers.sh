#!/usr/bin/env bash
# Starts the SNMP peer the NDEngine discovery tests talk to: Debian's snmpd on udp 127.0.0.1:161 only, answering
# SNMPv2c community "ndtest-ro" (read-only) and SNMPv3 user "ndtest-v3" (SHA/AES, secrets "ndtest-auth"/"ndtest-priv"),
# system name "lab-snmp1". The CLI peer (sshd on 127.0.0.1:2222) comes from tests/NDClientWrapper.Tests/peers.sh.
# Needs root. Installs snmpd when missing; starts it only when it does not answer yet.
set -euo pipefail
if [ ! -x /usr/sbin/snmpd ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq --no-install-recommends snmpd >/dev/null
fi
state="${TMPDIR:-/tmp}/nd-snmp-peer"
mkdir -p "$state"
answers() {
  # Sends a v2c GET of sysName.0 (community ndtest-ro) and waits half a second for any reply.
  python3 - <<'PY'
import socket, sys
req = bytes.fromhex("302902010104096e64746573742d726fa019020101020100020100300e300c06082b060102010105000500")
s = socket.socket(socket.AF_INET, socket.SOCK_DGRAM); s.settimeout(0.5)
try:
    s.sendto(req, ("127.0.0.1", 161)); s.recvfrom(1500); sys.exit(0)
except OSError:
    sys.exit(1)
PY
}
if ! answers; then
  cat > "$state/snmpd.conf" <<CFG
agentAddress udp:127.0.0.1:161
rocommunity ndtest-ro 127.0.0.1
createUser ndtest-v3 SHA "ndtest-auth" AES "ndtest-priv"
rouser ndtest-v3 priv
sysName lab-snmp1
sysLocation lab rack 1
sysContact ndtest
sysServices 72
CFG
  /usr/sbin/snmpd -C -c "$state/snmpd.conf" -p "$state/snmpd.pid" --persistentDir="$state" -LF 0-3 "$state/snmpd.log"
fi
for _ in $(seq 50); do answers && exit 0; sleep 0.1; done
echo "snmpd on udp 127.0.0.1:161 did not start" >&2
exit 1
