#!/usr/bin/env bash
# Starts Debian's vsftpd on 127.0.0.1:2121 with the local user bc6ftp (password bc6ftp) for the FTP upload tests.
set -eu
id bc6ftp >/dev/null 2>&1 || useradd -m -d /home/bc6ftp -s /bin/bash bc6ftp
echo "bc6ftp:bc6ftp" | chpasswd
mkdir -p /var/run/vsftpd/empty
cat > /tmp/bc6-vsftpd.conf <<CONF
listen=YES
listen_address=127.0.0.1
listen_port=2121
anonymous_enable=NO
local_enable=YES
write_enable=YES
local_umask=022
pasv_enable=YES
pasv_min_port=40000
pasv_max_port=40100
seccomp_sandbox=NO
secure_chroot_dir=/var/run/vsftpd/empty
pam_service_name=vsftpd
background=YES
CONF
pkill -f bc6-vsftpd.conf || true
vsftpd /tmp/bc6-vsftpd.conf
