#!/usr/bin/env bash
# Starts the local CLI peers the NDClientWrapper and Solbetia.ND.Telnet tests talk to, on 127.0.0.1 only:
#   sshd (openssh-server) on port 2222 and telnetd (inetutils, under inetutils-inetd) on port 23,
#   both logging in the test user ndtest (password ndtest-pw, shell /bin/sh with a device-like prompt
#   "lab-sw1> ", made here).
# Needs root. Installs the packages when missing; starts a peer only when its port is not answering.
set -euo pipefail
need=()
[ -x /usr/sbin/sshd ] || need+=(openssh-server)
[ -x /usr/sbin/telnetd ] || need+=(inetutils-telnetd)
[ -x /usr/sbin/inetutils-inetd ] || need+=(inetutils-inetd)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq --no-install-recommends "${need[@]}" >/dev/null
fi
id ndtest >/dev/null 2>&1 || useradd -m -s /bin/sh ndtest
echo 'ndtest:ndtest-pw' | chpasswd
touch ~ndtest/.hushlogin
echo "PS1='lab-sw1> '" > ~ndtest/.profile
up() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
state="${TMPDIR:-/tmp}/nd-cli-peers"
mkdir -p "$state" /run/sshd
if ! up 2222; then
  [ -f "$state/host_ed25519" ] || ssh-keygen -q -t ed25519 -N '' -f "$state/host_ed25519"
  cat > "$state/sshd_config" <<CFG
ListenAddress 127.0.0.1
Port 2222
HostKey $state/host_ed25519
PidFile $state/sshd.pid
UsePAM no
PasswordAuthentication yes
KbdInteractiveAuthentication no
PrintMotd no
CFG
  /usr/sbin/sshd -f "$state/sshd_config"
fi
if ! up 23; then
  echo "127.0.0.1:23 stream tcp nowait root /usr/sbin/telnetd telnetd -h" > "$state/inetd.conf"
  /usr/sbin/inetutils-inetd --pidfile="$state/inetd.pid" "$state/inetd.conf"
fi
for port in 2222 23; do
  for _ in $(seq 50); do up $port && break; sleep 0.1; done
  up $port || { echo "peer on 127.0.0.1:$port did not start" >&2; exit 1; }
done
