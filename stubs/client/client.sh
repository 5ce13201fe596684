#!/bin/sh
# Stand-in for the launched client, another program that is not part of obvomex: it runs for a
# moment, then exits with the code written in the file exit_code beside it (0 when there is none).
sleep 2
if [ -f exit_code ]; then exit "$(cat exit_code)"; fi
exit 0
