#!/usr/bin/env bash
# Starts the FTP server the ObreLia tests upload support packages to, on 127.0.0.1 only: vsftpd on
# port 2121 (passive ports 2122-2130), logging in the test user tsupport (password tsupport-pw, made
# here), whose home holds the upload folder "incoming".
# Needs root. Installs vsftpd when missing; starts it only when its port is not answering.
set -euo pipefail
[ -x /usr/sbin/vsftpd ] || { apt-get update -qq; DEBIAN_FRONTEND=noninteractive apt-get install -y -qq --no-install-recommends vsftpd >/dev/null; }
id tsupport >/dev/null 2>&1 || useradd -m -s /bin/sh tsupport
echo 'tsupport:tsupport-pw' | chpasswd
install -d -o tsupport -g tsupport ~tsupport/incoming
up() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
state="${TMPDIR:-/tmp}/obrelia-ftp-peer"
mkdir -p "$state/empty"
if ! up 2121; then
  cat > "$state/vsftpd.conf" <<CFG
listen=YES
listen_address=127.0.0.1
listen_port=2121
background=YES
anonymous_enable=NO
local_enable=YES
write_enable=YES
local_umask=022
pasv_enable=YES
pasv_address=127.0.0.1
pasv_min_port=2122
pasv_max_port=2130
secure_chroot_dir=$state/empty
pam_service_name=vsftpd
seccomp_sandbox=NO
xferlog_enable=NO
CFG
  /usr/sbin/vsftpd "$state/vsftpd.conf"
fi
for _ in $(seq 50); do up 2121 && break; sleep 0.1; done
up 2121 || { echo "FTP peer on 127.0.0.1:2121 did not start" >&2; exit 1; }
