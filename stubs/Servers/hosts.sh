#!/bin/sh
# Stands in for the name service of the game's hosts: points each host name the code names (the game
# servers of NetworkManager's m_ServiceIps, the patch CDN and geo-ip service of UpdatePatchManager) at
# this machine, where stubs/Servers answers. Appends "127.0.0.1 <name>" to /etc/hosts only when missing.
for name in jp-spirits.example sprit-staging.example spirits-gb-staging.example qa-jp-spirits.example \
	spirits-qa.example spirits-gb-qa.example staging2-gb-spirits.example staging-jp-spirits.example \
	patch-cdn.example geoip.example; do
	grep -q "^127\.0\.0\.1[[:space:]]\+$name\$" /etc/hosts || echo "127.0.0.1 $name" >> /etc/hosts
done
