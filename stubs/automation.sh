#!/bin/bash
# Stand-in for the station's automation software on the pty COM3 (or $1): prints each message, answers ACK.
if [ "$1" = rx ]; then
  while IFS= read -r -d $'\x14' m; do echo "$m" >&2; printf '\6'; done
else
  socat pty,link=${1:-COM3},rawer exec:"$0 rx"
fi
