// S3 stand-in: starts the npm package @20minutes/s3rver on 127.0.0.1 (credentials S3RVER / S3RVER).
// Usage: node s3rver.js PORT STORAGE_DIR [BUCKET ...]
'use strict';
const S3rver = require('@20minutes/s3rver');

const [port, directory, ...buckets] = process.argv.slice(2);
new S3rver({
  address: '127.0.0.1',
  port: Number(port),
  directory,
  silent: true,
  allowMismatchedSignatures: true,
  configureBuckets: buckets.map((name) => ({ name })),
})
  .run()
  .then((address) => console.log(`S3 stand-in listening on ${address.address}:${address.port}`));
